/*
 * Builds and refreshes two kinds of list rows: selectable fish species entries and action
 * messages. Each Create method has an Update twin that takes the existing item plus the same
 * values, so a row can be reused instead of rebuilt.
 */
namespace RenvaRex.Core.Lists.Builders
{
    using RenvaRex.Core.Lists.Items.Common;
    using RenvaRex.Core.Lists.Items.FishSpecies;
    using RenvaRex.Core.Models.Imaging;
    using System;
    using System.Threading.Tasks;

    public interface IGenericListItemBuilder
    {
        SelectableFishSpeciesListItem CreateSelectableFishSpeciesListItem(string id, string name, string fishSubtitle, Media photo, bool isSelectionEnabled, bool isSelected);
        void UpdateSelectableFishSpeciesListItem(SelectableFishSpeciesListItem selectableFishSpeciesListItem, string id, string name, string fishSubtitle, Media photo, bool isSelectionEnabled, bool isSelected);
        /// <summary>
        /// The action delegate receives the list item and returns a Task.
        /// </summary>
        ActionMessageListItem CreateActionMessageListItem(Media image, string title, string description, string actionTitle, Media actionImage, Func<IListItem, Task> action);
        void UpdateActionMessageListItem(ActionMessageListItem actionMessageListItem, Media photo, string title, string description, string actionTitle, Media actionImage, Func<IListItem, Task> action);
    }
}
