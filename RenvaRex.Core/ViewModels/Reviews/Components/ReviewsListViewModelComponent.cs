/*
 * The component loads an entity's reviews through the reviews service a page at a time, keeping
 * two lists in step. _reviews holds the Review models, and Items holds the bound items, with the
 * summary first when one was built. Initialize resets the state and loads the first page, while
 * RequestMoreDataCommand appends further pages. Votes change the counts locally after the server
 * accepts them. ReviewMessage events add, replace or remove entries in both lists and refresh the
 * summary. Every load and list edit uses the current cancellation source, which is replaced by
 * Initialize and cancelled by ViewDestroy.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Reviews;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.Reviews.Utilities;

namespace RenvaRex.Core.ViewModels.Reviews.Components;

/// <summary>
/// The reviews of one entity: the rating summary on top, then the reviews a page at a time. The
/// short list (on a details screen) shows the first few with See All; the full list pages on.
/// Writing or editing a review opens the review screen; the review message it sends updates the
/// summary and the list here, unless the parent asked to do that itself (DontUpdateLocally).
/// </summary>
public class ReviewsListViewModelComponent : BaseViewModelComponent, IReviewsListViewModelComponent
{
    /// <summary>
    /// The short list asks for 3 reviews and never pages. The full list asks for 20 per page.
    /// </summary>
    private const int ShortListSize = 3;
    private const int FullListPageSize = 20;

    private readonly IReviewsService _reviewsService;
    private readonly IReviewViewModelBuilder _reviewViewModelBuilder;
    private readonly IReviewSummaryUpdater _reviewSummaryUpdater;
    private readonly IContextMenu _contextMenu;
    /// <summary>
    /// Holds the Review models in load order. OwnReview, HasReviews and the id lookups in
    /// OnReviewMessage all read from it.
    /// </summary>
    private readonly List<Review> _reviews = new List<Review>();

    private MvxSubscriptionToken _reviewMessageToken;
    /// <summary>
    /// Replaced on every Initialize so a load started for an earlier entity is dropped. ViewDestroy
    /// cancels it.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
    private ReviewsListMode _mode;
    private ReviewsSummaryViewModel _summary;
    private string _paginationToken;
    /// <summary>
    /// Cleared by DontUpdateLocally. OnReviewMessage then ignores every message.
    /// </summary>
    private bool _updateLocally = true;
    private bool _isLoading;
    private bool _reachedDataEnd;
    private bool _showSeeAll;

    public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();

    public bool IsLoading
    {
        get => _isLoading;
        private set => SetProperty(ref _isLoading, value);
    }

    public bool ShowSeeAll
    {
        get => _showSeeAll;
        private set => SetProperty(ref _showSeeAll, value);
    }

    public bool ReachedDataEnd
    {
        get => _reachedDataEnd;
        private set => SetProperty(ref _reachedDataEnd, value);
    }

    public bool HasOwnReview => OwnReview != null;

    /// <summary>
    /// True before anything loads when the entity itself reports reviews.
    /// </summary>
    public bool HasReviews => _reviews.Count > 0 || Entity?.HasReviews == true;

    public IMessageViewModelComponent MessageViewModelComponent { get; }

    public IReviewEnabledEntity Entity { get; set; }

    public string ReviewsTitle => "Reviews";

    public IMvxAsyncCommand RequestMoreDataCommand { get; }

    public IMvxAsyncCommand<int> CreateReviewCommand { get; }

    public IMvxCommand SeeAllReviewsCommand { get; }

    /// <summary>
    /// Matches the first review whose user id equals the signed-in user's id. A review without a
    /// user id never matches.
    /// </summary>
    private Review OwnReview => _reviews.FirstOrDefault(r => r.User?.Id != null && r.User.Id == _coreServices.Preferences.UserId);

    public ReviewsListViewModelComponent(
        ICoreServices coreServices,
        IReviewsService reviewsService,
        IReviewViewModelBuilder reviewViewModelBuilder,
        IReviewSummaryUpdater reviewSummaryUpdater,
        IMessageViewModelComponent messageViewModelComponent,
        IContextMenu contextMenu)
        : base(coreServices)
    {
        _reviewsService = reviewsService;
        _reviewViewModelBuilder = reviewViewModelBuilder;
        _reviewSummaryUpdater = reviewSummaryUpdater;
        _contextMenu = contextMenu;
        MessageViewModelComponent = messageViewModelComponent;

        RequestMoreDataCommand = new FAMvxAsyncCommand(() => ExecuteProtected(LoadNextPageAsync));
        CreateReviewCommand = new FAMvxAsyncCommand<int>(rating => ExecuteProtected(() => WriteReviewAsync(rating)));
        SeeAllReviewsCommand = new FAMvxAsyncCommand(() => ExecuteProtected(SeeAllAsync));

        // The token is kept so ViewDestroy can dispose of the subscription.
        _reviewMessageToken = _coreServices.Messenger.SubscribeOnMainThread<ReviewMessage>(OnReviewMessage);
    }

    public async Task Initialize(IReviewEnabledEntity entity, ReviewsListMode mode)
    {
        Entity = entity;
        _mode = mode;
        _reviews.Clear();
        _paginationToken = null;
        ReachedDataEnd = false;

        // Cancelling before the new load means a page still arriving for the previous entity is
        // discarded by the check after the await in LoadPageAsync.
        _cancellationTokenSource.Cancel();
        _cancellationTokenSource = new CancellationTokenSource();

        try
        {
            // The message is hidden before the load, and a failure shows the exception through the
            // same component. Cancellation shows nothing.
            MessageViewModelComponent.ShowMessage = false;
            await LoadPageAsync(_cancellationTokenSource.Token);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _coreServices.Log.Exception(ex);
            MessageViewModelComponent.Show(ex);
        }
    }

    public void ViewDestroy()
    {
        _cancellationTokenSource.Cancel();
        _reviewMessageToken?.Dispose();
        _reviewMessageToken = null;
    }

    public void DontUpdateLocally()
    {
        _updateLocally = false;
    }

    public IListItem CreateItem(Review c) =>
        _reviewViewModelBuilder.Create(
            c,
            () => VoteAsync(c, true),
            () => VoteAsync(c, false),
            () => ShowMenuAsync(c),
            () => ShowAnglerProfileAsync(c));

    private Task LoadNextPageAsync()
    {
        // Skips the request when the end was reached, a load is running, or the list is the short
        // one.
        if (ReachedDataEnd || IsLoading || _mode == ReviewsListMode.ShortList)
            return Task.CompletedTask;

        return LoadPageAsync(_cancellationTokenSource.Token);
    }

    private async Task LoadPageAsync(CancellationToken cancellationToken)
    {
        // A null token means nothing has loaded since Initialize, so the whole collection is
        // rebuilt instead of appended to.
        var isFirstPage = _paginationToken == null;
        var pageSize = _mode == ReviewsListMode.ShortList ? ShortListSize : FullListPageSize;

        IsLoading = true;
        try
        {
            var (reviews, paginationToken) = await _reviewsService.GetReviews(Entity.Id, Entity.Type, pageSize, _paginationToken, cancellationToken);
            // A page that arrives after cancellation changes no state.
            if (cancellationToken.IsCancellationRequested)
                return;

            _paginationToken = paginationToken;
            _reviews.AddRange(reviews);
            var hasMore = !string.IsNullOrEmpty(paginationToken);
            // For example, a short list that gets 3 reviews and a non-empty token ends with
            // ReachedDataEnd and ShowSeeAll both true. A full list that gets an empty token ends
            // with ReachedDataEnd true and ShowSeeAll false.
            ReachedDataEnd = !hasMore || _mode == ReviewsListMode.ShortList;
            ShowSeeAll = _mode == ReviewsListMode.ShortList && hasMore;

            if (isFirstPage)
            {
                // The summary is built once per Initialize, using the reviews loaded so far for
                // HasOwnReview. It may be null, and then the reviews start at index 0.
                _summary = _reviewViewModelBuilder.Create(Entity, HasOwnReview, CreateFromSummaryAsync);
                var items = new List<IListItem>();
                if (_summary != null)
                    items.Add(_summary);
                items.AddRange(reviews.Select(CreateItem));
                await Items.SwitchToAsync(items, cancellationToken);
            }
            else
            {
                await Items.AddRangeAsync(reviews.Select(CreateItem).ToList(), cancellationToken);
            }

            // Both properties are computed, so their changes are raised by hand after every page.
            RaisePropertyChanged(nameof(HasReviews));
            RaisePropertyChanged(nameof(HasOwnReview));
        }
        finally
        {
            IsLoading = false;
        }
    }

    /// <summary>
    /// The summary's rating control goes through the same path as CreateReviewCommand.
    /// </summary>
    private Task CreateFromSummaryAsync(int rating) => ExecuteProtected(() => WriteReviewAsync(rating));

    /// <summary>
    /// A user who already reviewed the entity edits that review instead of writing a second one.
    /// </summary>
    private async Task WriteReviewAsync(int rating)
    {
        // An unverified account is handed to the unverified-user service, and the review screen
        // does not open.
        if (!_coreServices.Preferences.IsAccountVerified)
        {
            await _coreServices.UnverifiedUserService.HandleUnverifiedUser();
            return;
        }

        var (pretitle, subtitle, title, photo) = _reviewViewModelBuilder.GetReviewEntityHeader(Entity);
        var ownReview = OwnReview;
        // An existing own review is passed as ownReview.Clone() without a rating. A new review
        // starts from the rating that was tapped.
        var parameters = ownReview != null
            ? new CreateReviewViewModel.Parameters(Entity.Type, Entity.Id, pretitle, subtitle, title, photo, Strings.ShareYourExperienceWithCommunity, reviewToBeEdited: ownReview.Clone())
            : new CreateReviewViewModel.Parameters(Entity.Type, Entity.Id, pretitle, subtitle, title, photo, Strings.ShareYourExperienceWithCommunity, rating);

        // The returned Review is not used here; changes come back through ReviewMessage.
        await _coreServices.NavigationService.Navigate<CreateReviewViewModel, CreateReviewViewModel.Parameters, Review>(parameters);
    }

    private Task SeeAllAsync() =>
        _coreServices.NavigationService.Navigate<EntityReviewsViewModel, EntityReviewsViewModel.Parameters>(new EntityReviewsViewModel.Parameters
        {
            Entity = Entity
        });

    private Task VoteAsync(Review review, bool isHelpful) => ExecuteProtected(async () =>
    {
        // A second tap on the same vote changes nothing.
        if (review.IsHelpful == isHelpful)
            return;

        // The counts change only after this call returns without throwing.
        await _reviewsService.VoteReview(Entity.Id, Entity.Type, review.Id, isHelpful, _cancellationTokenSource.Token);

        // The old vote is undone before the new one is added. For example, going from unhelpful to
        // helpful with 2 helpful and 5 unhelpful gives 3 and 4. With no earlier vote (null) only
        // the increment applies.
        if (review.IsHelpful == true) review.HelpfulCount--;
        if (review.IsHelpful == false) review.UnhelpfulCount--;
        if (isHelpful) review.HelpfulCount++; else review.UnhelpfulCount++;
        review.IsHelpful = isHelpful;

        // The bound item is found by review id and refreshed from the changed model.
        var item = Items.OfType<UserReviewItemViewModel>().FirstOrDefault(i => i.Id == review.Id);
        if (item != null)
            _reviewViewModelBuilder.Update(item, review);
    });

    /// <summary>
    /// The user's own review can be edited; any other review can be reported.
    /// </summary>
    private Task ShowMenuAsync(Review review)
    {
        var args = new MenuArgs { Title = Strings.Review };
        // An id match with the signed-in user offers Edit, which reuses CreateReviewCommand with
        // the review's rating. WriteReviewAsync then finds OwnReview and opens it for editing.
        if (review.User?.Id == _coreServices.Preferences.UserId)
        {
            args.Items.Add(new MenuItem { Title = Strings.Edit, Action = () => CreateReviewCommand.Execute(review.Rating) });
        }
        else
        {
            args.Items.Add(new MenuItem
            {
                Title = Strings.ReportReview,
                IsDestructive = true,
                Action = () => _coreServices.NavigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(new ReportIssueViewModel.Parameters
                {
                    Id = review.Id,
                    ParentId = Entity.Id,
                    ParentEntityType = Entity.Type,
                    ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Review
                })
            });
        }

        _contextMenu.Show(args);
        return Task.CompletedTask;
    }

    private Task ShowAnglerProfileAsync(Review review)
    {
        // A review without a user id has no profile to open, so the tap does nothing.
        if (string.IsNullOrEmpty(review.User?.Id))
            return Task.CompletedTask;

        return _coreServices.NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(new AnglerProfileViewModel.Parameters
        {
            AnglerProfile = new AnglerDetailModel
            {
                Id = review.User.Id,
                FullName = review.User.FullName,
                UserName = review.User.UserName,
                ProfileImage = review.User.Photo
            }
        });
    }

    /// <summary>
    /// A review written or edited elsewhere for this entity updates the summary and the list.
    /// </summary>
    private void OnReviewMessage(ReviewMessage message)
    {
        // Messages are ignored before Initialize, for other entities, and after DontUpdateLocally.
        if (Entity == null || message.EntityId != Entity.Id || !_updateLocally)
            return;

        // The handler returns void, so the protected work is started without being awaited.
        ExecuteProtected(async () =>
        {
            // The entity's summary data is updated before the lists, so the summary rebuild below
            // reads the new values.
            _reviewSummaryUpdater.Update(Entity, message);

            var index = _reviews.FindIndex(r => r.Id == message.Review.Id);
            var item = Items.OfType<UserReviewItemViewModel>().FirstOrDefault(i => i.Id == message.Review.Id);
            // There are three cases. A delete removes the review from both lists. A known id is
            // replaced in place. An unknown id is inserted at the top, which is index 1 when a
            // summary occupies index 0.
            if (message.Action == ReviewMessage.CUDAction.Delete)
            {
                if (index >= 0) _reviews.RemoveAt(index);
                if (item != null) await Items.RemoveAsync(item, _cancellationTokenSource.Token);
            }
            else if (index >= 0)
            {
                _reviews[index] = message.Review;
                if (item != null) _reviewViewModelBuilder.Update(item, message.Review);
            }
            else
            {
                _reviews.Insert(0, message.Review);
                await Items.InsertAsync(_summary != null ? 1 : 0, CreateItem(message.Review), _cancellationTokenSource.Token);
            }

            // The summary is refreshed with the new HasOwnReview, which decides whether it offers
            // writing or editing.
            if (_summary != null)
                _reviewViewModelBuilder.Update(_summary, Entity, HasOwnReview, CreateFromSummaryAsync);

            RaisePropertyChanged(nameof(HasReviews));
            RaisePropertyChanged(nameof(HasOwnReview));
        });
    }
}
