/*
 * Builds the fish species rows and the action message rows of the shared lists. Each Create method
 * makes an empty row and hands it to the matching Update method. Both paths therefore set the same
 * fields, and a row refreshed in place ends up as a newly created one would.
 */
namespace RenvaRex.Core.Lists.Builders
{
    using RenvaRex.Core.CustomMvx.ViewModels;
    using RenvaRex.Core.Lists.Items.Common;
    using RenvaRex.Core.Lists.Items.FishSpecies;
    using RenvaRex.Core.Models.Imaging;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Creates the shared list rows; each Update fills an existing row, so a row can be refreshed in
    /// place.
    /// </summary>
    public class GenericListItemBuilder : IGenericListItemBuilder
    {
        public SelectableFishSpeciesListItem CreateSelectableFishSpeciesListItem(string id, string name, string fishSubtitle, Media photo, bool isSelectionEnabled, bool isSelected)
        {
            var item = new SelectableFishSpeciesListItem();
            // Creation goes through Update so that a new field needs setting in one place only.
            UpdateSelectableFishSpeciesListItem(item, id, name, fishSubtitle, photo, isSelectionEnabled, isSelected);
            return item;
        }

        public void UpdateSelectableFishSpeciesListItem(SelectableFishSpeciesListItem selectableFishSpeciesListItem, string id, string name, string fishSubtitle, Media photo, bool isSelectionEnabled, bool isSelected)
        {
            // Every field is overwritten, nulls included, so a refreshed row keeps nothing from
            // its earlier state.
            selectableFishSpeciesListItem.Id = id;
            selectableFishSpeciesListItem.Name = name;
            selectableFishSpeciesListItem.FishSubtitle = fishSubtitle;
            selectableFishSpeciesListItem.Photo = photo;
            selectableFishSpeciesListItem.IsSelectionEnabled = isSelectionEnabled;
            selectableFishSpeciesListItem.IsSelected = isSelected;
        }

        public ActionMessageListItem CreateActionMessageListItem(Media image, string title, string description, string actionTitle, Media actionImage, Func<IListItem, Task> action)
        {
            var item = new ActionMessageListItem();
            UpdateActionMessageListItem(item, image, title, description, actionTitle, actionImage, action);
            return item;
        }

        /// <summary>
        /// A null action leaves the row without a command.
        /// </summary>
        public void UpdateActionMessageListItem(ActionMessageListItem actionMessageListItem, Media photo, string title, string description, string actionTitle, Media actionImage, Func<IListItem, Task> action)
        {
            // The photo argument fills the row's Image.
            actionMessageListItem.Image = photo;
            actionMessageListItem.Title = title;
            actionMessageListItem.Description = description;
            actionMessageListItem.CommandTitle = actionTitle;
            actionMessageListItem.CommandImage = actionImage;
            // A new command wraps the action on every update, so the row's Command object changes
            // even when the same action is passed again.
            actionMessageListItem.Command = action != null ? new FAMvxAsyncCommand<IListItem>(action) : null;
        }
    }
}
