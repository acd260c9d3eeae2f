/*
 * Runs a multi-step onboarding flow that concrete step screens share. Each screen receives
 * Parameters carrying the server's step description, its position and the registration context,
 * and Prepare copies them into fields. NextCommand runs Next, which either fetches the first step
 * or saves the current step's payload. NavigateToNextStep then picks the next screen from the
 * runtime type of the returned NextStep, or finishes onboarding when none comes back. Parameters
 * are stored as JSON in the bundle under a per-screen key and fed back through Prepare on restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Registration;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Registration.Utilities;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Registration
{
    public abstract class BaseUserOnboardingViewModel : BaseViewModel, IMvxViewModel<BaseUserOnboardingViewModel.Parameters>
    {
        #region Fields

        protected readonly IUserOnboardingService _userOnboardingService;
        protected readonly IUserOnboardingEventTracker _userOnboardingEventTracker;

        protected OnboardingStepGet _stepDataGet;
        protected OnboardingStepPost _stepDataPost;

        protected bool _isLoading;
        protected bool _isNewUser;
        protected RegisterType? _registrationType;
        private int _stepIndex;

        protected Parameters _parameters;

        #endregion

        /// <summary>
        /// Each subclass overrides this so its screen saves and restores under its own bundle
        /// entry. The constructor reads it, so an override runs before the subclass constructor
        /// body and must not depend on subclass fields.
        /// </summary>
        protected virtual string BundleKey => "BaseUserOnboardingViewModelBundleKey";

        #region Properties

        public string Title => _stepDataGet?.Title;

        public string Subtitle => _stepDataGet?.Description;

        public int StepCount { get; protected set; }

        public int StepIndex
        {
            get => _stepIndex;
            set => SetProperty(ref _stepIndex, value, nameof(StepIndex));
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value, nameof(IsLoading));
        }

        /// <summary>
        /// StepIndex counts from 1. For example, step 2 of 3 shows "Next", while step 3 of 3 (or
        /// any index past the count) shows "Finish".
        /// </summary>
        public string NextText => (StepIndex < StepCount) ? "Next" : "Finish";

        /// <summary>
        /// The first step (index 1) cannot go back, and BackAsync enforces this.
        /// </summary>
        public bool CanGoBack => (StepIndex > 1);

        public IMvxCommand NextCommand { get; }

        #endregion

        #region Constructors

        public BaseUserOnboardingViewModel(ICoreServices coreServices,
                                           IUserOnboardingService userOnboardingService,
                                           IUserOnboardingEventTracker userOnboardingEventTracker)
            : base(coreServices)
        {
            _userOnboardingService = userOnboardingService;
            _userOnboardingEventTracker = userOnboardingEventTracker;

            // Whether the command is enabled comes from the subclass's CanNext.
            NextCommand = new FAMvxAsyncCommand(Next, CanNext);

            BundleKeys = new List<string>() { BundleKey };
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This runs both on normal navigation and again from OnSerializedDataRestored, so it must
        /// only derive state from the parameter.
        /// </summary>
        public virtual void Prepare(Parameters parameter)
        {
            _parameters = parameter;

            _isNewUser = parameter.IsNewUser;
            _registrationType = parameter.RegistrationType;
            StepIndex = parameter.StepIndex;
            // If OnboardingGet is null, _stepDataGet becomes null and Title and Subtitle return
            // null.
            _stepDataGet = parameter.OnboardingGet?.NextStep;
            // When TotalSteps is absent, StepCount keeps its current value, which is 0 on a fresh
            // instance.
            if (parameter.OnboardingGet?.TotalSteps != null)
                StepCount = parameter.OnboardingGet.TotalSteps.Value;

            AddScreenTrackingExtraParameters();
        }

        #endregion

        #region Commands

        protected abstract bool CanNext();

        /// <summary>
        /// IsLoading is cleared in the finally block, so the loading state ends even when the
        /// service call throws.
        /// </summary>
        protected virtual async Task Next()
        {
            await ExecuteProtected(async () =>
            {
                try
                {
                    IsLoading = true;

                    OnboardingGet response = null;
                    // The base class never assigns _stepDataPost. A screen that builds no post
                    // payload therefore requests the first step, while a subclass that sets one in
                    // Prepare saves it instead.
                    if (_stepDataPost == null)
                    {
                        response = await _userOnboardingService.GetFirstOnboardingStep(AliveToken);
                    }
                    else
                    {
                        response = await _userOnboardingService.SaveOnboardingStep(_stepDataPost, AliveToken);
                    }

                    await NavigateToNextStep(response);
                }
                finally
                {
                    IsLoading = false;
                }
            });
        }

        /// <summary>
        /// Events are tracked before navigating, and only when the response carries at least one.
        /// </summary>
        protected async Task NavigateToNextStep(OnboardingGet response)
        {
            if (response?.Events != null && response.Events.Any())
                _userOnboardingEventTracker.TrackResponseEvents(response);

            // The branch is chosen by the runtime type of NextStep. Both step screens get the same
            // kind of Parameters with the index advanced by one, e.g. from step 2 to step 3. A
            // non-null step of any other type matches no branch.
            if (response.NextStep is OptionSelectionStepGet)
            {
                var optionParameters = new Parameters()
                {
                    IsNewUser = _isNewUser,
                    OnboardingGet = response,
                    StepIndex = StepIndex + 1,
                    RegistrationType = _registrationType
                };

                await NavigationService.Navigate<UserOnboardingInterestsViewModel, Parameters>(optionParameters);
            }
            else if (response.NextStep is FishingRegionSelectionStepGet)
            {
                var regionParameters = new Parameters()
                {
                    IsNewUser = _isNewUser,
                    OnboardingGet = response,
                    StepIndex = StepIndex + 1,
                    RegistrationType = _registrationType
                };

                await NavigationService.Navigate<UserOnboardingSetRegionViewModel, Parameters>(regionParameters);
            }
            else if (response.NextStep == null)
            {
                _userOnboardingEventTracker.TrackOnboardingCompleted(_isNewUser);

                var processParameters = new UserOnboardingProcessingViewModel.Parameters()
                {
                    IsNewUser = _isNewUser,
                    RegistrationType = _registrationType
                };

                // The completion flag is written before navigating to the processing screen.
                Preferences.HasCompletedOnboarding = true;

                await NavigationService.Navigate<UserOnboardingProcessingViewModel, UserOnboardingProcessingViewModel.Parameters>(processParameters);
            }
        }

        /// <summary>
        /// The login_provider entry is added only when a registration type is known. ToString on
        /// the nullable gives the enum member's name.
        /// </summary>
        protected void AddScreenTrackingExtraParameters()
        {
            if (_registrationType.HasValue)
                ScreenTrackingExtraParameters = new Dictionary<string, string>() { { "login_provider", _registrationType.ToString() } };
        }

        #endregion

        #region Navigation events

        /// <summary>
        /// On the first step this returns false without delegating to the base navigation.
        /// </summary>
        protected override async Task<bool> BackAsync()
        {
            if (!CanGoBack)
                return false;

            return await base.BackAsync();
        }

        #endregion

        #region Serialization

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // The whole Parameters object, including the server step data, is serialized so the
            // screen can be rebuilt after process restore.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        /// <summary>
        /// Only the entry matching this screen's BundleKey is handled. If deserialization yields
        /// null, Prepare is skipped and the fields keep their current values.
        /// </summary>
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);

                if (_parameters != null)
                    Prepare(_parameters);
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Passed from one step screen to the next. StepIndex is the 1-based position of the screen
        /// being opened.
        /// </summary>
        public class Parameters
        {
            public bool IsNewUser { get; set; }

            public OnboardingGet OnboardingGet { get; set; }

            public int StepIndex { get; set; }

            public RegisterType? RegistrationType { get; set; }
        }

        #endregion
    }
}
