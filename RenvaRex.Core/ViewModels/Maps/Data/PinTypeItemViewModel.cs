/*
 * Selectable pin-type list item holding an entity type id, name and photo; IsSelected changes
 * notify bindings, while the other properties are set silently.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps.Data
{
    public class PinTypeItemViewModel : MvxNotifyPropertyChanged
    {
        public EntityType Id { get; set; }

        public string Name { get; set; }

        public Media Photo { get; set; }

        private bool _isSelected;
        public bool IsSelected { 
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
