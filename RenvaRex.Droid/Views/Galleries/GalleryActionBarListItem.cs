/*
 * Settable data holder for a gallery list's action bar: whether filter and sort controls show,
 * whether filters are active, and the commands they trigger.
 */
using RenvaRex.Core.Lists.Items.Common;
using System.Windows.Input;

namespace RenvaRex.Droid.Views.Galleries
{
    public class GalleryActionBarListItem : IActionBarListItem
    {
        public bool ShowFilters { get; set; }
        public bool ShowSort { get; set; }
        public bool HasFiltersApplied { get; set; }
        public ICommand ChangeFiltersCommand { get; set; }
        public ICommand ChangeListOrderCommand { get; set; }
    }
}
