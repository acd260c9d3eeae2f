/*
 * Handles the onboarding step where the user picks a fishing region on a component-driven map.
 * Prepare seeds a region post payload from the server step's center and radius. Lifecycle calls
 * are forwarded to the region component. Next copies the component's chosen coordinate and
 * distance into the payload, then lets the base class save it and navigate. After the base Next
 * returns, the same region is stored in Preferences.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Models.Registration;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Registration.Components;
using RenvaRex.Core.ViewModels.Registration.Utilities;

namespace RenvaRex.Core.ViewModels.Registration
{
    public class UserOnboardingSetRegionViewModel : BaseUserOnboardingViewModel
    {
        protected override string BundleKey => "UserOnboardingSetRegionViewModelBundleKey";

        /// <summary>
        /// These are typed views of the base fields. The `as` cast yields null if the stored step
        /// data is of another type.
        /// </summary>
        FishingRegionSelectionStepGet FishingRegionSelectionStepGet => _stepDataGet as FishingRegionSelectionStepGet;

        FishingRegionSelectionStepPost StepDataPost => _stepDataPost as FishingRegionSelectionStepPost;

        public ISetRegionViewModelComponent SetRegionViewModelComponent { get; private set; }

        public UserOnboardingSetRegionViewModel(ICoreServices coreServices,
                                                IUserOnboardingService userOnboardingService,
                                                IUserOnboardingEventTracker userOnboardingEventTracker,
                                                ISetRegionViewModelComponent setRegionViewModelComponent)
            : base(coreServices, userOnboardingService, userOnboardingEventTracker)
        {
            SetRegionViewModelComponent = setRegionViewModelComponent;

            ViewNameForScreenTracking = "Onboarding - Fishing Region";
            ShouldTrackScreenView = true;
        }

        #region Public methods

        public override void Prepare(Parameters parameter)
        {
            base.Prepare(parameter);

            // This requires _stepDataGet to be non-null. A missing server radius becomes 0.
            // Because _stepDataPost is now set, the base Next takes the save path instead of
            // fetching the first step.
            _stepDataPost = new FishingRegionSelectionStepPost(_stepDataGet.Id)
            {
                Center = FishingRegionSelectionStepGet.Center,
                Radius = FishingRegionSelectionStepGet.Radius.GetValueOrDefault()
            };
        }

        public override async Task Initialize()
        {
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

        /// <summary>
        /// This is not an override of a base member; it only forwards the foreground notification
        /// to the component.
        /// </summary>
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

        #endregion

        #region Commands

        protected override async Task Next()
        {
            await ExecuteProtected(async () =>
            {
                // While the GPS lookup is still running, Next does nothing, so nothing is saved
                // and the user must tap again.
                if (SetRegionViewModelComponent.GPSStatus == LocationStatus.Running)
                    return;

                // Distance is cast to int, so a fractional value is truncated toward zero, e.g.
                // 12.7 becomes 12.
                StepDataPost.Radius = (int)SetRegionViewModelComponent.Distance;
                StepDataPost.Center = SetRegionViewModelComponent.Coordinate;
                await SetRegionViewModelComponent.MarketingTracking();

                // The base Next saves the payload and navigates. The preference writes below run
                // only after it returns.
                await base.Next();

                var fishingRegionModel = new FishingRegionModel
                {
                    Latitude = SetRegionViewModelComponent.Coordinate.Latitude,
                    Longitude = SetRegionViewModelComponent.Coordinate.Longitude,
                    Radius = (int)SetRegionViewModelComponent.Distance
                };

                // The chosen region is kept locally, and its radius is also copied into the local
                // feed radius.
                Preferences.FishingRegion = fishingRegionModel;
                Preferences.LocalFeedRadius = fishingRegionModel.Radius;
            });
        }

        /// <summary>
        /// Next is always enabled. Waiting for GPS is handled inside Next rather than by disabling
        /// the command.
        /// </summary>
        protected override bool CanNext()
        {
            return true;
        }

        #endregion
    }
}
