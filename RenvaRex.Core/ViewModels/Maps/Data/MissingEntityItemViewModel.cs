/*
 * Selectable entity-type list item that can serve as a waypoint selector item; IsSelected is its
 * only property that raises change notifications.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Waypoints.Data;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps.Data
{
    public class MissingEntityItemViewModel : MvxNotifyPropertyChanged, IWaypointSelectorItemTypeViewModel
    {
        public EntityType Id { get; set; }

        public string Name { get; set; }

        public Media Photo { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            // SetProperty notifies bindings only when the value actually changes.
            set => SetProperty(ref _isSelected, value);
        }
    }
}
