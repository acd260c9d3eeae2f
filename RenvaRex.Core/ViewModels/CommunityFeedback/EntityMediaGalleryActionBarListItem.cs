/*
 * Bindable state for a gallery action bar: flags for showing the filter and sort controls, whether
 * filters are applied, the sort label, and the commands for changing them. Only HasFiltersApplied
 * and SortText raise change notifications through SetProperty.
 */
using System.Windows.Input;
using MvvmCross.ViewModels;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.ViewModels.CommunityFeedback
{
    public class EntityMediaGalleryActionBarListItem : MvxNotifyPropertyChanged, IActionBarListItem
    {
        private string _sortText;
        private bool _hasFiltersApplied;

        public bool ShowFilters { get; set; }
        public bool ShowSort { get; set; }
        public bool HasFiltersApplied
        {
            get => _hasFiltersApplied;
            set => SetProperty(ref _hasFiltersApplied, value);
        }

        public string SortText
        {
            get => _sortText;
            set => SetProperty(ref _sortText, value);
        }

        public ICommand ChangeFiltersCommand { get; set; }
        public ICommand ChangeListOrderCommand { get; set; }
    }
}
