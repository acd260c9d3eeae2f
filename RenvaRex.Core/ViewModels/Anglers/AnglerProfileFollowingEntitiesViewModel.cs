/*
 * Shows a paged, searchable list of the entities of one type (waters, fish species or anglers)
 * that a given angler follows. Navigation supplies the angler profile and entity type through
 * Prepare. After a state restore they come back from the bundle, and the parameterless Prepare
 * reapplies them. LoadDataAsync pulls pages of 50 from the anglers service with a pagination
 * token, adds them to _followingEntities and turns each page into rows through the list builder
 * facade. Messenger subscriptions keep rows in step with follow and review changes made elsewhere,
 * and ReloadDataAsync resets the token, list and cancellation source before loading again.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.ViewModels.Anglers.Components;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FishSpecies;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Anglers;

/// <summary>
/// The base class drives the default flow, paging through RequestMoreData and state restore through
/// BundleKeys; this class supplies the data source, row building and empty state.
/// </summary>
public class AnglerProfileFollowingEntitiesViewModel : FAListSearchViewModel<FollowingSearchArgs>,IMvxViewModel<AnglerProfileFollowingEntitiesViewModel.Parameters>
{
    #region cons

    private readonly IAnglersService _anglersService;

    private readonly IFollowingListBuilderFacade _listBuilderFacade;
    private readonly IFollowingEntitiesSearchViewModelComponent _followingEntitiesSearch;

    /// <summary>
    /// Newtonsoft cannot construct an interface, so restoring the saved profile as
    /// IReadonlyAnglerDetailModel needs this converter, typed for that interface and
    /// AnglerDetailModel.
    /// </summary>
    private readonly JsonSerializerSettings _jsonServiceSettings = new()
    {
        Converters =
        {
            new AbstractToImplJsonConverter<IReadonlyAnglerDetailModel, AnglerDetailModel>()
        }
    };
    private readonly IReviewSummaryUpdater _reviewSummaryUpdater;
    public AnglerProfileFollowingEntitiesViewModel(ICoreServices coreServices, IAnglersService anglersService, IListItemBuilder listItemBuilder,
        IFollowingListBuilderFacade listBuilderFacade, IFollowingEntitiesSearchViewModelComponent followingSearch,IMvxHelper mvxHelper,
        IMessageViewModelComponent messageViewModelComponent, IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent, IReviewSummaryUpdater reviewSummaryUpdater) 
        : base(coreServices, listItemBuilder, mvxHelper, impressionTrackerViewModelComponent)
    {
        _anglersService = anglersService;
        _listBuilderFacade = listBuilderFacade;
        _reviewSummaryUpdater = reviewSummaryUpdater;
        // The commands are created before the facade is initialized further down, because the
        // facade receives FollowCommand as a value and would otherwise be handed null.
        FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(FollowAsync);
        FindEntityCommand = new FAMvxAsyncCommand(FindEntitiesAsync);
        
        _followingEntitiesSearch = followingSearch;
        MessageViewModelComponent = messageViewModelComponent;
        // The search component gets this view model so it can report back; search requests later
        // reach it through SearchDelayed.
        _followingEntitiesSearch.Initialize(this);
        
        _listBuilderFacade.Initialize(FollowCommand, ShowDetailCommand);
    }
    
    #endregion
    
    #region parameters

    public class Parameters
    {
        public IReadonlyAnglerDetailModel AnglerProfile { get; set; }
        public EntityType EntityType { get; set; }
    }

    #endregion

    #region prop

    /// <summary>
    /// The subscription tokens are kept in fields because the MvvmCross messenger keeps a
    /// subscription alive only while its token is referenced.
    /// </summary>
    private MvxSubscriptionToken _tokenFollowEntityChangeMessage;
    /// <summary>
    /// Holds every page loaded since the last reset, in load order. It is null until the first page
    /// arrives, and a reload clears it rather than replacing it.
    /// </summary>
    private IList<IFollowableEntity> _followingEntities;
    private IReadonlyAnglerDetailModel _anglerProfile;
    private MvxSubscriptionToken _reviewMessageToken;
    /// <summary>
    /// True when SelfUserCheck matches the profile id; it picks the empty-state wording and whether
    /// a find action is offered.
    /// </summary>
    private bool _isSelf;

    protected override string MessageIcon => EntityType.GetNoEntitiesPlaceholder();

    public IMvxAsyncCommand<FAListDataItem> FollowCommand { get; }
    public IMvxAsyncCommand FindEntityCommand { get; }
    public EntityType EntityType { get; private set; }

    public IMessageViewModelComponent MessageViewModelComponent { get; set; }

    public string FindEntitiesTitle => string.Format(Strings.Following_FindEntitiesPlaceholder, EntityNaming.PluralLong(EntityType, false));
    
    /// <summary>
    /// The base reads each listed key from a restored bundle and passes its value to
    /// OnSerializedDataRestored.
    /// </summary>
    protected override IList<string> BundleKeys { get; set; } = new List<string>
    {
        AnglerProfileBundleKey,
        EntityTypeBundleKey
    };

    private const string AnglerProfileBundleKey = "AnglerProfileFollowingEntitiesViewModelAnglerProfileBundleKey";
    private const string EntityTypeBundleKey = "AnglerProfileFollowingEntitiesViewModelEntityTypeBundleKey";
    /// <summary>
    /// Page size sent to the service with each request.
    /// </summary>
    private const int NumberItems = 50;
    
    #endregion
    
    #region IViewModel

    /// <summary>
    /// After a restore, OnSerializedDataRestored has already set _anglerProfile and EntityType, so
    /// only the derived view state is rebuilt here. With no saved profile nothing happens.
    /// </summary>
    public override void Prepare()
    {
        //Called when the prepare doesn't have parameters. Usually from restore state in the view (i.e orientation flip).
        if (_anglerProfile != null)
        {
            AssignFromParameters(_anglerProfile);
        }
    }

    /// <summary>
    /// Both values are stored before AssignFromParameters runs, because it reads EntityType to
    /// build the screen titles.
    /// </summary>
    public void Prepare(Parameters parameters)
    {
        _anglerProfile = parameters.AnglerProfile;
        EntityType = parameters.EntityType;

        AssignFromParameters(_anglerProfile);
    }

    public override Task Initialize()
    {
        MessageViewModelComponent.Initialize(this);

        if (EntityType == EntityType.User)
        {
            _tokenFollowEntityChangeMessage = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);
        }
        else
        {
            _tokenFollowEntityChangeMessage = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);
        }

        // A review posted elsewhere can change a shown row's summary while this list is open;
        // OnReviewMessage applies it.
        _reviewMessageToken = Messenger.SubscribeOnMainThread<ReviewMessage>(OnReviewMessage);
        
        return base.Initialize();
    }

    private void AssignFromParameters(IReadonlyAnglerDetailModel anglerProfile)
    {
        // The self check is recomputed on every prepare, including after a restore, since the flag
        // itself is not saved.
        _isSelf = SelfUserCheck(anglerProfile.Id);

        ViewName = EntityNaming.PluralShort(EntityType, true);
        ViewNameForScreenTracking = $"Following - {EntityNaming.PluralShort(EntityType, true)}";
        ShouldTrackScreenView = true;
    }

    protected override void SaveStateToBundle(IMvxBundle bundle)
    {
        base.SaveStateToBundle(bundle);

        // Both values are stored as JSON, and the matching DeserializeObject calls in
        // OnSerializedDataRestored read them back.
        bundle.Data[AnglerProfileBundleKey] = CoreServices.JsonService.SerializeObject(_anglerProfile);
        bundle.Data[EntityTypeBundleKey] = CoreServices.JsonService.SerializeObject(EntityType);
    }

    protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
    {
        switch (bundleKey)
        {
            case AnglerProfileBundleKey:
                _anglerProfile = CoreServices.JsonService.DeserializeObject<IReadonlyAnglerDetailModel>(serializedParameter, _jsonServiceSettings);
                return;
            
            case EntityTypeBundleKey:
                EntityType = CoreServices.JsonService.DeserializeObject<EntityType>(serializedParameter);
                return;
        }
    }
    #endregion

    #region methods

    protected override async Task DefaultFlow()
    {
        await base.DefaultFlow();
        
        // Clearing the token makes LoadDataAsync ask for the first page instead of continuing an
        // older sequence.
        _paginationToken = null;
        
        await LoadDataAsync();
    }

    protected override async Task ClearInDefaultFlowBeforeBuildingItems(CancellationToken cancellationToken)
    {
        // One placeholder row replaces whatever was shown and stands in for content while the
        // first page loads.
        await Items.SwitchToAsync(new List<IFAItem>
        {
            new FAListPlaceholderItem()
        }, cancellationToken);
    }

    protected override async Task LoadDataAsync()
    {
        // The load keeps the token it started with, so a reload that replaces the source while this
        // page is in flight still drops it.
        var cancellationToken = _cancellationTokenSource.Token;
        // SearchTerm narrows the server query. A null _paginationToken asks for the first page;
        // otherwise the service returns the page after that token.
        var (followingEntities, paginationToken) = await _anglersService.GetUserFollowingAsync(EntityType, _anglerProfile.Id, SearchTerm,"", NumberItems, _paginationToken, cancellationToken);
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }
        
        // An empty or null token means no further pages. For example, a final page of 12 items
        // with no token sets ReachedDataEnd to true.
        _paginationToken = paginationToken;
        ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);

        if (_followingEntities == null)
        {
            // ToList makes a list that later pages can be added to and that follow changes can
            // remove from.
            _followingEntities = followingEntities.ToList();
        }
        else
        {
            _followingEntities.AddRange(followingEntities);
        }
        
        // This checks the accumulated list, not just this page, so an empty later page leaves the
        // loaded rows in place instead of showing the empty message.
        if (_followingEntities?.Any() == true)
        {
            MessageViewModelComponent.ShowMessage = false;
            // Only the new page is built into rows, since earlier pages are already in Items.
            await CreateFollowingEntitiesFAListAsync(followingEntities);
        }
        else
        {
            // With nothing followed, the rows are cleared and the empty message is shown. Only the
            // signed-in user's own view gets the find button and action; for other anglers the
            // text names the angler instead.
            await Items.ClearAsync(_cancellationTokenSource.Token);
            MessageViewModelComponent.Show(Resources.Strings.ThisLooksALittleBitlonely,
                _isSelf
                    ? string.Format(Resources.Strings.SeemsYoureNotFollowingAnyXLetsFindSome, EntityType.Singularize())
                    : string.Format(Resources.Strings.ItSeemsXIsNotFollowingAnyY,
                        _anglerProfile?.FirstName, EntityType.Singularize()),
                EntityType.GetNoEntitiesPlaceholder(),
                _isSelf ? FindEntitiesTitle : null,
               _isSelf ? () => FindEntitiesAsync() : null);
        }
    }

    private async Task CreateFollowingEntitiesFAListAsync(IList<IFollowableEntity> following)
    {
        // The facade builds the rows and wires in the follow and detail commands it was given in
        // the constructor.
        var listItems = _listBuilderFacade.BuildListItems(EntityType, following);

        // While more pages remain, a trailing placeholder row stands for the next page. At the end
        // of the data, the user's own non-empty list gets a row that opens the matching discovery
        // screen instead.
        if (!ReachedDataEnd)
        {
            listItems.Add(new FAListPlaceholderItem());
        }
        else if (_isSelf && listItems.Any())
        {
            listItems.Add(FindAnglersCommandRow());
        }
        await Items.AddRangeAsync(listItems, _cancellationTokenSource.Token, (item) => item is FAListPlaceholderItem);
    }

    private IFAItem FindAnglersCommandRow()
    {
        return new FAListCommandItem()
        {
            Title = FindEntitiesTitle,
            ActionCommand = FindEntityCommand
        };
    }

    protected override void SearchDelayed(FollowingSearchArgs args,
        Func<CancellationToken, string, Task> onSearchPerformed, CancellationToken cancellationToken)
    {
        // The user id is set on the arguments so the search component looks only within this
        // angler's followed entities.
        args.UserId = _anglerProfile.Id;
        _followingEntitiesSearch.SearchDelayed(args, OnSearchPerformed, cancellationToken);
    }

    private void OnEntityFollowChangeMessage(EntityFollowChangeMessage message)
    {
        try
        {
            // Messenger callbacks are synchronous, so the async handler is started without being
            // awaited.
            HandleFollowStatusChangeAsync(message.Id, message.IsFollowing).FireAndForget();
        }
        catch (Exception ex)
        {
            Log.Exception(ex);
        }
    }

    private async Task HandleFollowStatusChangeAsync(string id, bool isFollowing)
    {
        // Only rows already shown are updated, and a row is kept in the list even after an
        // unfollow.
        if (Items?.FirstOrDefault(f => (f as FAListDataItem)?.Id == id) is FAListDataItem item)
        {
            var following = _followingEntities?.FirstOrDefault(x => x.Id == id);
            // On the signed-in user's own list, an unfollow also drops the model, so review
            // lookups and the emptiness check in the else branch see the current set.
            if (following != null && !isFollowing && _anglerProfile.Id == Preferences.UserId)
            {
                _followingEntities.Remove(following);
            }

            item.Action.IsActionExecuted = isFollowing;
            // The action stays enabled, so the entity can be followed or unfollowed from here.
            item.Action.IsActionEnabled = true;
        }
        else if (isFollowing && _followingEntities?.Any() != true && _anglerProfile.Id ==  Preferences.UserId)
        {
            //Data has been changed externally and refresh needs to be made
            await ReloadDataAsync();
        }
    }

    #region Download/Refresh methods

    /// <summary>
    /// Each call loads the page after the stored pagination token, adding to the rows already
    /// shown.
    /// </summary>
    protected override Task RequestMoreData(CancellationToken cancellationToken) => 
        ExecuteProtected(async () => await LoadDataAsync());

    /// <summary>
    /// Opens the detail screen for the row's entity type using only what the row carries; nothing
    /// is fetched first.
    /// </summary>
    protected override async Task ShowDetail(FAListDataItem item)
    {
        try
        {
            switch (EntityType)
            {
                case EntityType.BodyOfWater:
                    var followingBodyOfWaterArgs = new PagedBodyOfWaterDetailViewModel.Parameters(
                        item.Id, item.CleanTitle, null)
                    {
                        Source = NavigationSources.ANGLER_FOLLOWING_WATERS 
                    };
                    await NavigationService.Navigate<PagedBodyOfWaterDetailViewModel, 
                        PagedBodyOfWaterDetailViewModel.Parameters>(followingBodyOfWaterArgs);
                    break;
                case EntityType.FishSpecies:
                    var followingFishSpeciesArgs = new PagedFishSpeciesDetailViewModel.Parameters(
                        item.Id, item.CleanTitle, item.PrimaryImage?.Image);
                    await NavigationService.Navigate<PagedFishSpeciesDetailViewModel,
                        PagedFishSpeciesDetailViewModel.Parameters>(followingFishSpeciesArgs);
                    break;
                case EntityType.User:
                    // The angler profile is built only from the row's id, first media and title,
                    // as the starting data for the profile screen.
                    var args = new AnglerDetailModel()
                    {
                        Id = item.Id,
                        ProfileImage = item?.FirstMedia,
                        FullName = item?.Title
                    };
                    var followingAnglerProfileArgs = new AnglerProfileViewModel.Parameters()
                    {
                        AnglerProfile = args
                    };
                    await NavigationService
                        .Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(followingAnglerProfileArgs);
                    break;
            }
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
    }

    /// <summary>
    /// Toggles following for the tapped row, according to EntityType, inside ExecuteProtected.
    /// </summary>
    private Task FollowAsync(IFAItem item) =>
        ExecuteProtected(async () =>
        {
            var followItem = item as FAListDataItem;
            await FollowHelper.ToggleFollowAsync(followItem, EntityType);
        });

    /// <summary>
    /// Opens the discovery list that matches EntityType. Both FindEntityCommand and the empty-state
    /// action use it.
    /// </summary>
    private Task FindEntitiesAsync()
    {
        Task task = null;
        switch (EntityType)
        {
            case EntityType.BodyOfWater:
                task = NavigationService.Navigate<BodyOfWaterListViewModel>();
                break;
            case EntityType.FishSpecies:
                task = NavigationService.Navigate<FishSpeciesListViewModel>();

                break;
            case EntityType.User:
                task = NavigationService.Navigate<FindAnglersViewModel>();
                break;
        }

        return task;
    }

    /// <summary>
    /// Errors are logged and also shown to the user through the message component.
    /// </summary>
    private void HandleException(Exception ex)
    {
        Log.Exception(ex);
        MessageViewModelComponent.Show(ex);
    }

    /// <summary>
    /// IsRefreshing is reset in the finally block, so the refresh indicator ends even when the
    /// reload throws.
    /// </summary>
    protected override async Task RefreshAsync()
    {

        try
        {
            IsRefreshing = true;
            await ReloadDataAsync();
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    /// <summary>
    /// The order matters. The old source is cancelled before the rows are replaced, and
    /// LoadDataAsync then reads the token of the new source.
    /// </summary>
    protected virtual async Task ReloadDataAsync()
    {
        MessageViewModelComponent.ShowMessage = false;

        // Clearing rather than nulling keeps the list instance, so the next LoadDataAsync adds to
        // it instead of creating a new one.
        _followingEntities?.Clear();
        _paginationToken = null;
        // The previous source is cancelled, so a page still in flight is dropped. A fresh source
        // linked to AliveToken lets the reload run, and still stops when AliveToken is cancelled.
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        await Items.SwitchToAsync(new List<IFAItem>
        {
            new FAListPlaceholderItem()
        }, _cancellationTokenSource.Token);

        await LoadDataAsync();
    }

    #endregion

    #region Review

    /// <summary>
    /// The model is looked up first in the loaded pages and then among search results, and the row
    /// first in Items and then in SearchItems. The review summary is updated and the row rebuilt in
    /// place only when both are found and the model supports reviews.
    /// </summary>
    private void OnReviewMessage(ReviewMessage message)
    {
        ExecuteProtected(() =>
        {
            var item = _followingEntities?.FirstOrDefault(i => i.Id == message.EntityId)
                       ??  _followingEntitiesSearch.GetModelById(message.EntityId);

            var listItem = Items?.FirstOrDefault(i => (i as FAListDataItem)?.Id == message.EntityId) as FAListDataItem;
            if (listItem == null)
            {
                listItem = SearchItems?.FirstOrDefault(i => (i as FAListDataItem)?.Id == message.EntityId) as FAListDataItem;
            }

            if (listItem != null)
            {
                if (item is IReviewEnabledEntity reviewEnabledEntity)
                {
                    _reviewSummaryUpdater.Update(reviewEnabledEntity, message);

                    _listBuilderFacade.BuildListItem(listItem, EntityType, item);
                }
            }
        });
    }

    #endregion

    #endregion
}
