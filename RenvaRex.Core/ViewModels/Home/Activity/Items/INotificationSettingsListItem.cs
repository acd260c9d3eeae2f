/*
 * A named list item for notification settings, with an id and a section code.
 */
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.Home.Activity.Items;

public interface INotificationSettingsListItem : IListItem, INamedListItem
{
    string Id { get; set; }
    string SectionCode { get; set; }
}
