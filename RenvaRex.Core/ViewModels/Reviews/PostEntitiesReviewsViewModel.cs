/*
 * Shows a list of entities tied to a post and lets the user rate or review each one. Prepare
 * builds one item view model per entity, wiring CreateReview and EditReview as its callbacks. Both
 * open CreateReviewViewModel, but only for verified accounts. Review messages from the messenger
 * update the matching item and move it to the end of a backing list, from which the bound
 * collection is rebuilt. The subscription opens in the constructor and closes when the view
 * finishes. After state restore, the screen closes itself the next time it appears.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Reviews;

public class PostEntitiesReviewsViewModel : BaseViewModel, IMvxViewModel<PostEntitiesReviewsViewModel.Parameters>
{
    /// <summary>
    /// Bundle key under which SaveStateToBundle stores the parameters and which
    /// OnSerializedDataRestored checks for.
    /// </summary>
    private const string BundleKey = nameof(PostEntitiesReviewsViewModel);

    private readonly IReviewViewModelBuilder _reviewViewModelBuilder;
    private PostEntitiesReviewsViewModel.Parameters _parameters;
    private MvxSubscriptionToken _reviewMessageToken;
    /// <summary>
    /// Holds the display order of the items. Entities is rebuilt from this list whenever a review
    /// message changes the order.
    /// </summary>
    private List<ActionEntityReviewItemViewModel> _entitiesRawList;
    private FAObservableCollection<ActionEntityReviewItemViewModel> _entities;
    private bool _shouldCloseView;

    public FAObservableCollection<ActionEntityReviewItemViewModel> Entities
    {
        get => _entities;
        set => SetProperty(ref _entities, value);
    }

    public string ViewTitle => Strings.ShareYourExperienceWithCommunity;

    /// <summary>
    /// Lists BundleKey so it is among the keys handled during state save and restore.
    /// </summary>
    protected override IList<string> BundleKeys { get; set; } = [BundleKey];

    public PostEntitiesReviewsViewModel(IReviewViewModelBuilder reviewViewModelBuilder, ICoreServices coreServices) : base(coreServices)
    {
        _reviewViewModelBuilder = reviewViewModelBuilder;

        _reviewMessageToken = Messenger.Subscribe<ReviewMessage>(OnReviewMessage);
    }

    public void Prepare(PostEntitiesReviewsViewModel.Parameters parameters)
    {
        _parameters = parameters;

        // Each item gets CreateReview and EditReview as its callbacks, so those methods run when
        // the user acts on an item.
        _entitiesRawList = _parameters.EntitiesModels.Select(e => _reviewViewModelBuilder.Create(e, CreateReview, EditReview)).ToList();
        Entities = new FAObservableCollection<ActionEntityReviewItemViewModel>(_entitiesRawList);
    }

    public override void ViewAppeared()
    {
        base.ViewAppeared();

        // Set by OnSerializedDataRestored, so a screen rebuilt from saved state is closed rather
        // than shown.
        if (_shouldCloseView)
        {
            NavigationService.Close(this);
        }
    }

    public override void ViewDestroy(bool viewFinishing = true)
    {
        base.ViewDestroy(viewFinishing);

        // The subscription is dropped only when the view is finishing. A view destroyed without
        // finishing keeps receiving review messages.
        if (viewFinishing)
        {
            Messenger.Unsubscribe<ReviewMessage>(_reviewMessageToken);
        }
    }

    private Task CreateReview((int Rating, string EntityId) reviewCreationPayload)
        => ExecuteProtected(async () =>
        {
            // An empty or null entity id does nothing. An unverified account is passed to
            // UnverifiedUserService and no review screen opens.
            if(!string.IsNullOrEmpty(reviewCreationPayload.EntityId))
            {
                if (!Preferences.IsAccountVerified)
                {
                    await UnverifiedUserService.HandleUnverifiedUser();
                    return;
                }
                var vm = Entities.SingleOrDefault(vm => vm.Id == reviewCreationPayload.EntityId);

                // The model is found by the index of its id, the same index that is later reported
                // as the tracking position.
                var model = _parameters.EntitiesModels.ElementAt(_parameters.EntitiesModels.IndexOf(e => e.Id == reviewCreationPayload.EntityId));
                var (sp1, sp2, sp3, icon) = _reviewViewModelBuilder.GetReviewEntityHeader(model);

				var createReviewParameters = new CreateReviewViewModel.Parameters(model.Type, model.Id, sp1, sp2, sp3, icon, Strings.ShareYourExperienceWithCommunity, reviewCreationPayload.Rating);
                var review = await NavigationService.Navigate<CreateReviewViewModel, CreateReviewViewModel.Parameters, Models.Reviews.Review>(createReviewParameters);
                // A null result means no review came back from the create screen, so the item is
                // left unchanged and no event is tracked.
                if (review != null)
                {
                    vm.Review = review;
                    TrackReviewDoneEvent(model, review.Rating, position: _parameters.EntitiesModels.IndexOf(e => e.Id == reviewCreationPayload.EntityId), impressionId: _parameters.ImpressionId);
                }
            }
        });


    private Task EditReview(string id)
        => ExecuteProtected(async () =>
        {
            if(!string.IsNullOrEmpty(id))
            {
                if (!Preferences.IsAccountVerified)
                {
                    await UnverifiedUserService.HandleUnverifiedUser();
                    return;
                }
                var vm = Entities.SingleOrDefault(vm => vm.Id == id);
                var model = _parameters.EntitiesModels.ElementAt(_parameters.EntitiesModels.IndexOf(e => e.Id == id));
                var (sp1, sp2, sp3, icon) = _reviewViewModelBuilder.GetReviewEntityHeader(model);
                // The clone of the item's current review, or null if it has none, is handed to the
                // screen as the review to edit.
                var updateReviewParameters = new CreateReviewViewModel.Parameters(model.Type, model.Id, sp1, sp2, sp3, icon, Strings.ShareYourExperienceWithCommunity, reviewToBeEdited: vm.Review?.Clone());

                // The returned review is not used here. The item changes only when OnReviewMessage
                // receives a matching message.
                await NavigationService.Navigate<CreateReviewViewModel, CreateReviewViewModel.Parameters, Models.Reviews.Review>(updateReviewParameters);
            }
        });

    private void OnReviewMessage(ReviewMessage message) =>
        ExecuteProtected(() =>
        {
            // Delete messages are ignored. Any other action marks the matching item as rated and
            // copies the message's rating and review onto it.
            if (message.Action != ReviewMessage.CUDAction.Delete)
            {
                var vm = Entities?.SingleOrDefault(e => e.Id == message.EntityId);
                if (vm != null)
                {
                    vm.WasRated = true;
                    vm.Rating = message.Review.Rating;
                    vm.Review = message.Review;

                    // Removing and re-adding moves the rated item to the end. For example, [A, B,
                    // C] with A rated becomes [B, C, A].
                    _entitiesRawList.Remove(vm);
                    _entitiesRawList.Add(vm);
                }

                // The collection is rebuilt from the backing list even when no item matched the
                // message's entity id.
                Entities = new FAObservableCollection<ActionEntityReviewItemViewModel>(_entitiesRawList);
            }
        });

    private void TrackReviewDoneEvent(IReadOnlyPostEntity entity, int rating, int position, string impressionId)
    {
        // A failure while building or sending the event is logged and not rethrown, so it does not
        // interrupt the review flow.
        try
        {
            var metadataCustom = new Dictionary<string, object>
            {
                { "item_id", entity.Id },
                { "item_type", entity.Type.Singularize() },
                { "impression_id", impressionId },
                { "position", position },
                { "source", "post_prompt" },
                { "number of stars", rating.ToString() }
            };
            MarketingTracker.TrackEvent("engagement_review_done", metadataCustom);
        }
        catch (Exception ex)
        {
            Log.Exception(ex);
        }
    }

    #region IMvxViewModelState
    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        base.SaveStateToBundle(bundle);

        // Only the parameters are saved. Item view models and their reviews are not serialized.
        bundle.Data[PostEntitiesReviewsViewModel.BundleKey] = CoreServices.JsonService.SerializeObject(_parameters, "SaveStateToBundle");
    }

    protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
    {
        // The saved parameters are not deserialized. A match only flags the view to close in
        // ViewAppeared.
        if (bundleKey == PostEntitiesReviewsViewModel.BundleKey)
        {
            _shouldCloseView = true;
        }
    }

    #endregion

    #region Classes
    public class Parameters
    {
        /// <summary>
        /// Entity ids are matched against item ids and provide both model lookup and the tracked
        /// position.
        /// </summary>
        public IEnumerable<IReadOnlyPostEntity> EntitiesModels { get; set; }
        public string ImpressionId { get; set; }
    }
    #endregion
}
