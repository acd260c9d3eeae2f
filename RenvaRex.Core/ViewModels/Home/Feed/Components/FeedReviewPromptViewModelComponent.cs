/*
 * Handles review-prompt cards in the home feed. Tapping stars opens the create-review screen as a
 * bottom sheet: for a new review if the card is unrated, or prefilled with the existing review if
 * it is rated. Dismissing a card reports it to the reviews service and then removes it from the
 * feed list. The constructor subscribes to ReviewMessage so that cards matching a created or
 * updated review are marked as rated, and ViewDestroy releases that subscription. Initialize must
 * run before any command or message arrives, because the handlers use _viewModel and _modelLoader
 * directly.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Reviews;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.Reviews;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Reviews;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using RenvaRex.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components
{
	public class FeedReviewPromptViewModelComponent : BaseViewModelComponent, IFeedReviewPromptViewModelComponent
	{
		// Dependencies
		readonly IReviewsService _reviewsService;
		readonly IReviewViewModelBuilder _reviewViewModelBuilder;

		// Properties
		public IMvxAsyncCommand<FeedReviewPromptItem> DismissCommand { get; }
        public IMvxAsyncCommand<(int rating, FeedReviewPromptItem)> TriggerReviewCommand { get; }

		// Class Variables
		IFeed _viewModel = null;
		MvxSubscriptionToken _reviewMessageToken = null;
		/// <summary>
		/// Returns the raw feed models. Both review paths search them by prompt id to find the
		/// reviewable entity that supplies the review screen's header and target.
		/// </summary>
		Func<IList<FeedItem>> _modelLoader = null;

		public FeedReviewPromptViewModelComponent(
			IReviewsService reviewsService,
			IReviewViewModelBuilder reviewViewModelBuilder,
			ICoreServices coreServices) : base(coreServices)
		{
			_reviewsService = reviewsService;
			_reviewViewModelBuilder = reviewViewModelBuilder;

			DismissCommand = new FAMvxAsyncCommand<FeedReviewPromptItem>(Dismiss);
            TriggerReviewCommand = new FAMvxAsyncCommand<(int rating, FeedReviewPromptItem)>(TriggerReview);

            // Subscribe to Messenger
            _reviewMessageToken = _coreServices.Messenger.Subscribe<ReviewMessage>(OnReviewMessage);
		}

		/// <summary>
		/// Both arguments are required. A null for either one throws before any state is stored.
		/// </summary>
		public virtual void Initialize(IFeed viewModel, Func<IList<FeedItem>> modelLoader)
		{
			_viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
			_modelLoader = modelLoader ?? throw new ArgumentNullException(nameof(modelLoader));
		}

		public void ViewDestroy()
		{
			// Releases the token taken in the constructor, so no further ReviewMessage reaches
			// this component.
			_coreServices.Messenger.Unsubscribe<ReviewMessage>(_reviewMessageToken);
		}

        async Task TriggerReview((int rating, FeedReviewPromptItem feedReviewPromptItem) triggerReviewPayload)
        {
            await ExecuteProtected(async () =>
            {
                // The card's WasRated flag picks the path. For example, tapping 4 stars on an
                // unrated card opens a new review with initialRating 4, while on a rated card the
                // existing review's rating is replaced by 4 before the screen opens.
                if (triggerReviewPayload.feedReviewPromptItem.WasRated == false)
                {
                    await CreateReview(triggerReviewPayload);
                }
                else
                {
                    await EditReview(triggerReviewPayload);
                }
            });
        }

		async Task Dismiss(FeedReviewPromptItem item)
		{
			await ExecuteProtected(async () =>
			{
				// The service call is awaited first. If it throws, the removal below is never
				// reached and the card stays in the list.
				await _reviewsService.DismissReviewPromptReview(item.Id, item.Type);

				await _viewModel.Items.BatchUpdate()
					.Remove(item)
					.ApplyAsync();
			});
		}

		#region Messages

		void OnReviewMessage(ReviewMessage message)
		{
			ExecuteProtected(() =>
			{
				// On message, update ReviewPrompt item
				if (message.Action != ReviewMessage.CUDAction.Delete)
				{
					// Any action other than Delete copies the message's review and rating onto
					// every feed card whose Id matches the message's EntityId, and marks those
					// cards as rated. A Delete message leaves the cards unchanged.
					foreach (FeedReviewPromptItem reviewPromptItem in _viewModel.Items?
						.Where((e) => (e is FeedReviewPromptItem promptItem) && promptItem.Id == message.EntityId)
						.Cast<FeedReviewPromptItem>())
					{
						reviewPromptItem.WasRated = true;
						reviewPromptItem.Rating = message.Review.Rating;
						reviewPromptItem.Review = message.Review;
					}
				}
			});
		}

		#endregion

		#region Review Navigation

		async Task CreateReview((int rating, FeedReviewPromptItem feedReviewPromptItem) triggerReviewPayload)
		{
			// Execute Protected
			await ExecuteProtected(async () =>
			{
				if (triggerReviewPayload.feedReviewPromptItem == null)
				{
					return;
				}

				// Must Be Logged In - Because show login if not, will present create review screen
				if (_coreServices.Preferences.IsAccountVerified == false)
				{
					// Unverified users are handed to the unverified-user flow, and no review
					// screen is opened for them.
					await _coreServices.UnverifiedUserService.HandleUnverifiedUser();
					return;
				}

				// Picks the first ReviewPrompt feed item that contains a reviewable with this
				// card's id. It then uses that item's first reviewable as the header source and
				// review target.
				FeedItem feedItem = _modelLoader().FirstOrDefault((f) => f.Type == EntityType.ReviewPrompt && f.Reviewables.Any((r) => r.Id == triggerReviewPayload.feedReviewPromptItem.Id));
				FeedItemReviewable feedReviewPrompt = feedItem?.Reviewables?.FirstOrDefault();

				(string actionText, string entityTitle, string entitySubTitle, Media entityImage) = _reviewViewModelBuilder.GetReviewEntityHeader(feedReviewPrompt);

				CreateReviewViewModel.Parameters parameters = new CreateReviewViewModel.Parameters(feedReviewPrompt.Type,
					feedReviewPrompt.Id, actionText, entityTitle, entitySubTitle, entityImage, Strings.ShareYourExperienceWithCommunity, initialRating: triggerReviewPayload.rating);
				Dictionary<string, string> presentationValues = new Dictionary<string, string>();
				// The value is the string form of true. It asks the presenter to show the review
				// screen as a bottom sheet.
				presentationValues.Add(PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString());
				IMvxBundle presentationBundle = new MvxBundle(presentationValues);
				// Awaits the review screen's result. A null result means the user left without
				// saving.
				Review review = await _coreServices.NavigationService.Navigate<CreateReviewViewModel, CreateReviewViewModel.Parameters, Review>(parameters, presentationBundle);

				// Only Review is assigned to the matching cards here. WasRated and Rating keep
				// whatever values the cards already have.
				if (review != null)
                {
					foreach (FeedReviewPromptItem reviewPromptItem in _viewModel.Items?
						.Where((e) => (e is FeedReviewPromptItem promptItem) && promptItem.Id == triggerReviewPayload.feedReviewPromptItem.Id)
						.Cast<FeedReviewPromptItem>())
					{
						reviewPromptItem.Review = review;
					}

                    // The card's ResponseId is reported as the impression id of the tracking
                    // event.
                    TrackReviewDoneEvent(triggerReviewPayload.feedReviewPromptItem, triggerReviewPayload.feedReviewPromptItem.ResponseId);
				}
				else
                {
					// The card's values are unchanged. Raising every property makes bound views
					// re-read them after the cancelled screen.
					await triggerReviewPayload.feedReviewPromptItem.RaiseAllPropertiesChanged();
				}
			});
		}

		async Task EditReview((int rating, FeedReviewPromptItem feedReviewPromptItem) triggerReviewPayload)
        {
            // Execute Protected
            await ExecuteProtected(async () =>
            {
				if (triggerReviewPayload.feedReviewPromptItem == null)
				{
					return;
				}

				// Must Be Logged In
				if (_coreServices.Preferences.IsAccountVerified == false)
				{
					await _coreServices.UnverifiedUserService.HandleUnverifiedUser();
					return;
				}

                FeedReviewPromptItem feedReviewPromptItem = triggerReviewPayload.feedReviewPromptItem;

				FeedItem feedItem = _modelLoader().FirstOrDefault((f) => f.Type == EntityType.ReviewPrompt && f.Reviewables.Any((r) => r.Id == feedReviewPromptItem.Id));
				FeedItemReviewable feedReviewPrompt = feedItem?.Reviewables?.FirstOrDefault();

				// We have a review, we need it's info
				int originalRating = feedReviewPromptItem.Review.Rating; // Record of original rating, in case user backs out
				// The new rating is written onto the card's review before navigation, so the
				// screen receives a clone that already holds it. For example, an original rating
				// of 3 and a tap on 5 opens the screen at 5, and backing out restores 3 below.
				feedReviewPromptItem.Review.Rating = triggerReviewPayload.rating; // Change rating, we need star count to sync across both screens

				// Move on to update
				(string actionText, string entityTitle, string entitySubTitle, Media entityImage) = _reviewViewModelBuilder.GetReviewEntityHeader(feedReviewPrompt);

                CreateReviewViewModel.Parameters parameters = new CreateReviewViewModel.Parameters(feedReviewPrompt.Type,
					feedReviewPrompt.Id, actionText, entityTitle, entitySubTitle, entityImage, Strings.ShareYourExperienceWithCommunity, feedReviewPromptItem.Review?.Clone());
				Dictionary<string, string> presentationValues = new Dictionary<string, string>();
				presentationValues.Add(PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString());
				IMvxBundle presentationBundle = new MvxBundle(presentationValues);
				
				Review resultingReview = await _coreServices.NavigationService.Navigate<CreateReviewViewModel, CreateReviewViewModel.Parameters, Review>(parameters, presentationBundle);

				// A returned review causes no change here. The card keeps the rating set above.
				if (resultingReview == null)
                {
					// Back out, rollback rating
					feedReviewPromptItem.Review.Rating = originalRating;
					await feedReviewPromptItem.RaiseAllPropertiesChanged();
				}
            });
        }

        /// <summary>
        /// Sends "engagement_review_done" with the card's id, its type in singular form, the
        /// impression id and the card's current Rating as text, tagged with the source "in_feed".
        /// Rating is read when the event is sent, so the event reflects whatever value the card
        /// holds at that moment.
        /// </summary>
        void TrackReviewDoneEvent(FeedReviewPromptItem feedReviewPromptItem, string impressionId)
        {
            // Execute Protected
            ExecuteProtected(() =>
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "item_id", feedReviewPromptItem.Id },
                    { "item_type", feedReviewPromptItem.Type.Singularize() },
                    { "impression_id", impressionId },
                    { "number of stars", feedReviewPromptItem.Rating.ToString() },
                    { "source", "in_feed" }
                };
                _coreServices.MarketingTracker.TrackEvent("engagement_review_done", parameters);
            });
        }

        #endregion
    }
}
