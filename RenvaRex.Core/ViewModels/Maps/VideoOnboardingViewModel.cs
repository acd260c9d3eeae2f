/*
 * Runs a paged onboarding flow whose pages, button text, button behaviour and screen tracking all
 * come from the settings loader, keyed by the onboarding type passed in. Prepare must run before
 * Initialize, and before any read of ActionTitle or Next, because they all read the stored
 * parameters. Next asks the loader which action fits the current page: move forward, go back, or
 * close with a successful result. When the view finishes, a close completion source that is still
 * pending is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Onboarding.Components;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Maps
{
    /// <summary>
    /// One onboarding page's title, description and media, as returned by the settings loader.
    /// </summary>
    public class OnboardingPage
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public Media Media { get; set; }
    }

    public class VideoOnboardingViewModel : BaseViewModel, IMvxViewModel<
        VideoOnboardingViewModel.Parameters,
        VideoOnboardingViewModel.Result>
    {
        private readonly IVideoOnboardingSettingsLoader _settingsLoader;
        private Parameters _parameters;
        private int _pageIndex;

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IEnumerable<OnboardingPage> Pages { get; set; }

        public int PageIndex
        {
            get => _pageIndex;
            set => SetProperty(ref _pageIndex, value);
        }

        /// <summary>
        /// Enumerates Pages on every read, and returns 0 while Pages is null, before Initialize has
        /// run.
        /// </summary>
        public int PagesCount => Pages?.Count() ?? 0;

        /// <summary>
        /// Computed on each read rather than stored, so any code that changes the page index raises
        /// a change for it by hand.
        /// </summary>
        public string ActionTitle => _settingsLoader.GetActionButtonText(
            _parameters.OnboardingType,
            _pageIndex,
            PagesCount);

        public IMvxCommand NextCommand { get; }

        public IMvxCommand<int> PageSelectedCommand { get; }


        public VideoOnboardingViewModel(
            ICoreServices coreServices,
            IVideoOnboardingSettingsLoader settingsLoader) : base(coreServices)
        {
            _settingsLoader = settingsLoader;
            NextCommand = new FAMvxCommand(Next, false);
            PageSelectedCommand = new FAMvxCommand<int>(PageSelected, false);
        }

        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
            ShouldTrackScreenView = _settingsLoader.ShouldTrack(_parameters.OnboardingType);
            ViewNameForScreenTracking = _settingsLoader.GetViewNameForScreenTracking(_parameters.OnboardingType);
        }

        public override async Task Initialize()
        {
            Pages = _settingsLoader.GetOnboardingPages(_parameters.OnboardingType);

            await base.Initialize();
        }

        private void PageSelected(int position)
        {
            // The position from the view is stored without a range check.
            PageIndex = position;
            RaisePropertyChanged(nameof(ActionTitle));
        }

        private void Next()
        {
            ExecuteProtected(() =>
            {
                var actionButtonType = _settingsLoader.GetActionButtonType(
                    _parameters.OnboardingType,
                    _pageIndex,
                    PagesCount);
                switch (actionButtonType)
                {
                    case OnboardingActionType.Next:
                        // The index is not bounded here, so whether another page exists is decided
                        // only by the loader returning Next.
                        PageIndex += 1;
                        RaisePropertyChanged(nameof(ActionTitle));
                        break;

                    case OnboardingActionType.Dismiss:
                        Back();
                        break;

                    case OnboardingActionType.ExecuteAction:
                        // The close runs on a thread-pool task that is not awaited, so Next
                        // returns before navigation completes.
                        Task.Run(async () =>
                            await NavigationService.Close(this, new Result {Success = true}));
                        break;
                }
            });
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels only when the view is really finishing and the task is still pending, so
            // anyone awaiting it is released instead of waiting forever.
            if (viewFinishing && CloseCompletionSource != null &&
                !CloseCompletionSource.Task.IsCompleted &&
                !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }

        public class Parameters
        {
            public OnboardingType OnboardingType { get; set; }
        }

        public class Result
        {
            public bool Success { get; set; }
        }
    }
}
