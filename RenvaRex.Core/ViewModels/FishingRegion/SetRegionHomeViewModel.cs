using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Registration.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.FishingRegion
{
    /// <summary>
    /// Asks a signed-in user without a fishing region to set one: the map, location and radius
    /// handling live in the injected component. Done stores the region and the local feed radius
    /// and closes; it is ignored while the location is still being looked up or no region is
    /// chosen.
    /// </summary>
    public class SetRegionHomeViewModel : BaseViewModel
    {
        public SetRegionHomeViewModel(ICoreServices coreServices, ISetRegionViewModelComponent setRegionViewModelComponent)
            : base(coreServices)
        {
            SetRegionViewModelComponent = setRegionViewModelComponent;
            DoneCommand = new FAMvxAsyncCommand(DoneAsync);

            ViewName = "Set Your Fishing Region";
            ViewNameForScreenTracking = "Set Fishing Region";
            ShouldTrackScreenView = true;
        }

        public ISetRegionViewModelComponent SetRegionViewModelComponent { get; }

        public IMvxAsyncCommand DoneCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            await SetRegionViewModelComponent.Initialize();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            SetRegionViewModelComponent.ViewAppearing();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            SetRegionViewModelComponent.ViewAppeared();
        }

        public void OnAppWillEnterForeground()
        {
            SetRegionViewModelComponent.OnAppWillEnterForeground();
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            SetRegionViewModelComponent.ViewDisappearing();
        }

        public override void ViewWillClose()
        {
            base.ViewWillClose();
            SetRegionViewModelComponent.ViewWillClose();
        }

        private Task DoneAsync()
            => ExecuteProtected(async () =>
            {
                if (SetRegionViewModelComponent.GPSStatus == LocationStatus.Running || !SetRegionViewModelComponent.CanProceed)
                    return;

                // Tracked before storing, while the region still counts as not set.
                await SetRegionViewModelComponent.MarketingTracking();

                var region = new FishingRegionModel
                {
                    Latitude = SetRegionViewModelComponent.Coordinate.Latitude,
                    Longitude = SetRegionViewModelComponent.Coordinate.Longitude,
                    Radius = (int)SetRegionViewModelComponent.Distance
                };
                Preferences.FishingRegion = region;
                Preferences.LocalFeedRadius = region.Radius;

                await NavigationService.Close(this);
            });
    }
}
