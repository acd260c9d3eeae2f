/*
 * A single selectable feedback option for a list: an id, the text shown as its title, and whether
 * it is selected.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.ViewModels.MyProfile.Data
{
    public class FeedbackItemViewModel : IListItem, ITitledListItem, IIsSelectedListItem, IId
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public bool IsSelected { get; set; }
    }
}
