/*
 * A contact us item identified by a settable ContactUsItemId.
 */
using RenvaRex.Core.Models.Help;

namespace RenvaRex.Core.ViewModels.Help.Utils;

public interface IContactUsItemViewModel
{
    ContactUsItemId Id { get; set; }
}
