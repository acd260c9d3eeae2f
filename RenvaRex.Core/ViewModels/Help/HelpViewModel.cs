/*
 * Shows a fixed list of three help entries and acts on a selection according to its HelpItemId.
 * The tutorials entry opens a fixed address in the in-app browser. The feedback entry opens
 * FeedbackViewModel with the general feedback kind. The store entry hands off to the rate-us
 * service. The list is built once in the constructor and never changes afterwards.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Help;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Groups.Forum.Data;
using RenvaRex.Core.ViewModels.InAppBrowser;
using RenvaRex.Core.ViewModels.MyProfile;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Help
{
    /// <summary>
    /// The help menu: video tutorials, sending feedback and reviewing the app in the store.
    /// </summary>
    public class HelpViewModel : BaseViewModel
    {
        /// <summary>
        /// Opened inside the app through InAppBrowserViewModel rather than handed to an outside
        /// browser.
        /// </summary>
        private const string VideoTutorialsUrl = "https://www.vimeo.com/renvarex";

        public IReadOnlyList<SelectableItem<HelpItemId>> Items { get; }

        public IMvxAsyncCommand<SelectableItem<HelpItemId>> ItemSelectedCommand { get; }

        public HelpViewModel(ICoreServices coreServices) : base(coreServices)
        {
            Items = new List<SelectableItem<HelpItemId>>
            {
                new SelectableItem<HelpItemId> { Item = HelpItemId.QuickTipVideoTutorials, Title = "Quick Tip Video Tutorials" },
                new SelectableItem<HelpItemId> { Item = HelpItemId.Feedback, Title = "Feedback" },
                new SelectableItem<HelpItemId> { Item = HelpItemId.VisitAppStore, Title = Strings.LeaveAReview },
            };

            // Each selection runs inside ExecuteProtected, so a failed navigation goes through the
            // base class handling.
            ItemSelectedCommand = new FAMvxAsyncCommand<SelectableItem<HelpItemId>>(ItemSelectedAsync);

            ViewName = Strings.Help;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Help";
        }

        private Task ItemSelectedAsync(SelectableItem<HelpItemId> item)
            => ExecuteProtected(async () =>
            {
                // A null item, or an id with no case below, does nothing.
                switch (item?.Item)
                {
                    case HelpItemId.QuickTipVideoTutorials:
                        await NavigationService.Navigate<InAppBrowserViewModel, InAppBrowserViewModel.Parameters>(
                            new InAppBrowserViewModel.Parameters { Url = VideoTutorialsUrl });
                        break;
                    case HelpItemId.Feedback:
                        await NavigationService.Navigate<FeedbackViewModel, FeedbackViewModel.Parameters>(
                            new FeedbackViewModel.Parameters { FeedbackType = FeedbackType.GeneralFeedback });
                        break;
                    case HelpItemId.VisitAppStore:
                        // Not awaited; the hand-off to the review page happens synchronously.
                        CoreServices.RateUs.GoToReviewPage();
                        break;
                }
            });
    }
}
