/*
 * Exposes the entries for the More screen as MoreDataModel values.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.ViewModels.Home.More;

public interface IMoreItemsViewModel
{
    IEnumerable<MoreDataModel> MoreItems { get; }
}
