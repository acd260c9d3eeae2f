/*
 * Sets the user's home fishing region from a screen reached outside onboarding. Every view
 * lifecycle event is forwarded to the region component after the base handling. Prepare decides
 * whether the back button is allowed. Save stores the region and the local feed radius only when
 * the component allows it and has a coordinate, then runs the marketing tracking and closes the
 * screen.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Registration.Components;

namespace RenvaRex.Core.ViewModels.FishingRegion
{
    /// <summary>
    /// Sets the user's home fishing area outside onboarding. The map, location and radius handling
    /// live in the component; saving stores the area and closes the screen.
    /// </summary>
    public class SetRegionViewModel : BaseViewModel, IMvxViewModel<SetRegionViewModel.Parameters>
    {
        public SetRegionViewModel(ICoreServices coreServices, ISetRegionViewModelComponent setRegionViewModelComponent) : base(coreServices)
        {
            SetRegionViewModelComponent = setRegionViewModelComponent;
            SaveCommand = new FAMvxAsyncCommand(SaveAsync);
        }

        public ISetRegionViewModelComponent SetRegionViewModelComponent { get; }

        /// <summary>
        /// Whether the screen may be left without saving.
        /// </summary>
        public bool AllowBackButton { get; private set; }

        /// <summary>
        /// SaveCommand is exposed as IMvxCommand, though it is created as an async command.
        /// </summary>
        public IMvxCommand SaveCommand { get; }

        public void Prepare(Parameters parameter)
        {
            // A missing parameter disables the back button, so the user has to save to leave.
            AllowBackButton = parameter?.AllowBackButton ?? false;
        }

        public override Task Initialize()
        {
            // Returns the component's initialization directly; base.Initialize is not called here.
            return SetRegionViewModelComponent.Initialize();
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

        private Task SaveAsync() => ExecuteProtected(async () =>
        {
            // With no coordinate there is nothing to store, so the save is ignored even when the
            // component reports it can proceed.
            if (!SetRegionViewModelComponent.CanProceed || SetRegionViewModelComponent.Coordinate == null)
            {
                return;
            }

            var fishingRegion = new FishingRegionModel
            {
                Latitude = SetRegionViewModelComponent.Coordinate.Latitude,
                Longitude = SetRegionViewModelComponent.Coordinate.Longitude,
                Radius = (int)SetRegionViewModelComponent.Distance
            };

            Preferences.FishingRegion = fishingRegion;
            // The local feed uses the same radius as the region that was just stored.
            Preferences.LocalFeedRadius = fishingRegion.Radius;

            // The tracking runs after the region is stored and before the screen closes.
            await SetRegionViewModelComponent.MarketingTracking();
            await NavigationService.Close(this);
        });

        public class Parameters
        {
            public bool AllowBackButton { get; set; }
        }
    }
}
