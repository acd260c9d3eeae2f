/*
 * Shows one saved location passed in as the navigation parameter. Prepare stores it for binding
 * and uses its name as the screen title.
 */
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Locations
{
    /// <summary>
    /// The details of a saved location: its name, coordinates and place.
    /// </summary>
    public class LocationDetailViewModel : BaseViewModel, IMvxViewModel<Location>
    {
        private Location _location;

        public LocationDetailViewModel(ICoreServices coreServices)
            : base(coreServices)
        {
        }

        public Location Location
        {
            get => _location;
            private set => SetProperty(ref _location, value);
        }

        public void Prepare(Location parameter)
        {
            Location = parameter;
            // A null parameter leaves both the location and the title null.
            ViewName = parameter?.Name;
        }
    }
}
