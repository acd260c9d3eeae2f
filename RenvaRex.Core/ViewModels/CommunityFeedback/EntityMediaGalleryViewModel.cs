/*
 * Shows a paged gallery of community media for one entity, with a sort toggle, an upload tile and
 * an empty-state message. Prepare stores the parameters, and Initialize sets up the components and
 * loads the first page. Each full load starts a new session on a turn executor manager: the
 * session's initializer clears the list, then pages of 20 are fetched in turns, and
 * RequestMoreData reuses the current session. _mediaModelList mirrors the Media shown in display
 * order, and local uploads, failed uploads and EntityMediaMessages from other instances for the
 * same entity rebuild the list from it. Only Parameters are saved to the bundle, and restoring
 * them reruns Prepare.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Builders;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CommunityFeedback;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.CommunityFeedback;
using RenvaRex.Core.ViewModels.CatchStats.Helpers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Components.CommunityFeedback;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Medias;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.CommunityFeedback
{
    public class EntityMediaGalleryViewModel : BaseViewModel,
        IMvxViewModel<EntityMediaGalleryViewModel.Parameters>
    {
        #region Fields
        /// <summary>
        /// Key under which SaveStateToBundle stores the serialized Parameters and which
        /// OnSerializedDataRestored matches on restore.
        /// </summary>
        private const string BundleKey = "EntityMediaGalleryViewModelBundleKey";
        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        /// <summary>
        /// True means newest first; it is sent to GetMedia and decides whether local uploads go at
        /// the front or the end of the model list.
        /// </summary>
        private bool _descSort = true;
        private readonly IEntityMediaService _entityMediaService;
        /// <summary>
        /// Each session carries a ListState with the pagination token and the started and ended
        /// flags that ProduceNextListPage reads and updates.
        /// </summary>
        private readonly TurnExecutorManager<CatchStatsListViewModelComponent.ListState> _executorManager;

        private readonly IMediaOutbox _mediaOutboxService;

        private Parameters _parameters;
        private FAObservableCollection<IListItem> _items =
            new FAObservableCollection<IListItem>();
        /// <summary>
        /// Null until the first page arrives; its order matches the gallery items, and the viewer
        /// gets it together with an index into it.
        /// </summary>
        private List<Media> _mediaModelList;
        private bool _isLoadingFirstPage;
        /// <summary>
        /// Set at the end of every produced page to whether the model list is still empty;
        /// ChangeListOrder then reverses the items in place instead of refetching.
        /// </summary>
        private bool _noPhotosFromServer;

        private MvxSubscriptionToken _entityMediaMessageSubscription;
        /// <summary>
        /// Created once in the constructor; the first page fills it with the action bar and the
        /// add-media tile, above the default section that holds the photos.
        /// </summary>
        private IListSection<IListItem> _topListSection;
        #endregion

        #region Properties
        public FAObservableCollection<IListItem> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public bool IsLoadingFirstPage
        {
            get => _isLoadingFirstPage;
            set => SetProperty(ref _isLoadingFirstPage, value);
        }
        public IMvxCommand RequestMoreDataCommand { get; }
        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }
        public IMvxAsyncCommand ChangeFiltersCommand { get; }
        public IMvxAsyncCommand ChangeListOrderCommand { get; }
        public IMessageViewModelComponent MessageViewModelComponent { get; }
        public IEntityMediaEditViewModelComponent EntityMediaEditViewModelComponent { get; set; }
        #endregion

        #region Constructor
        public EntityMediaGalleryViewModel(
            ICoreServices coreServices,
            IEntityMediaService entityMediaService,
            IMessageViewModelComponent messageViewModelComponent,
            ITurnExecutorFactory turnExecutorFactory,
            IMediaOutbox mediaOutboxService,
            IEntityMediaEditViewModelComponent entityMediaEditViewModelComponent)
            : base(coreServices)
        {
            _entityMediaService = entityMediaService;
            _mediaOutboxService = mediaOutboxService;

            MessageViewModelComponent = messageViewModelComponent;
            EntityMediaEditViewModelComponent = entityMediaEditViewModelComponent;
            RequestMoreDataCommand = new FAMvxAsyncCommand(RequestMoreData);
            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelected);
            ChangeListOrderCommand = new FAMvxAsyncCommand(ChangeListOrder);
            _executorManager = turnExecutorFactory.NewExecutorManager<CatchStatsListViewModelComponent.ListState>();

            // The token is kept so ViewDestroy can dispose the subscription when the view is
            // finishing.
            _entityMediaMessageSubscription = Messenger.Subscribe<EntityMediaMessage>(OnEntityMediaMessage);
            _topListSection = _items.CreateTopSection();
        }
        #endregion

        #region Override Methods
        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;

            // The null-conditional allows a null payload, and screen tracking is turned on only
            // when a view name was supplied.
            ViewNameForScreenTracking = _parameters?.ViewNameForScreenTracking;
            ShouldTrackScreenView = !string.IsNullOrEmpty(ViewNameForScreenTracking);
        }

        /// <summary>
        /// Any failure during setup or the first load is shown through the message component, and
        /// the finally clears the first-page flag whether the load succeeded or not.
        /// </summary>
        public override async Task Initialize()
        {
            try
            {
                MessageViewModelComponent.Initialize(this);
                EntityMediaEditViewModelComponent.Initialize(
                        _parameters.EntityId,
                        _parameters.EntityType);
                IsLoadingFirstPage = true;
                await LoadDataAsync();
            }
            catch (Exception ex)
            {
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                IsLoadingFirstPage = false;
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            if (viewFinishing)
            {
                _entityMediaMessageSubscription?.Dispose();
            }
        }

        /// <summary>
        /// A new session on AliveToken replaces the current one, and its initializer
        /// (InitializeList) clears the items and models before the first turn fetches page one; the
        /// turn result is disposed in the finally even when the page load throws.
        /// </summary>
        protected override async Task LoadDataAsync()
        {
            // Hides any earlier empty-state message; ProduceNextListPage shows it again if the
            // reload still finds nothing.
            MessageViewModelComponent.ShowMessage = false;
            var executor = _executorManager.NewSession(AliveToken);
            await executor.Initialize(InitializeList);
            var result = await executor.RequestTurnAsync();
            try
            {
                await ProduceNextListPage(result.State, result.CancellationToken);
            }
            finally
            {
                result?.Dispose();
            }
        }

        /// <summary>
        /// Unlike Initialize, refresh failures are logged and shown as a long low-priority alert,
        /// not through the message component.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            try
            {
                IsLoadingFirstPage = true; 
                IsRefreshing = true;
                await LoadDataAsync();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                UserInteraction.LowPriorityAlert(Strings.GeneralAppErrorMessage, AlertLength.Long);
            }
            finally
            {
                IsLoadingFirstPage = false;
                IsRefreshing = false;
            }
        }
        #endregion

        #region Private Methods
        private Task RequestMoreData()
        {
            return ExecuteProtected(async () =>
            {
                // The token is captured before waiting for a turn. If an earlier turn already used
                // that token, the request is dropped so the same page is not fetched twice; e.g.
                // with token A captured, a prior turn loads page A and stores B, so this turn sees
                // B ≠ A and returns.
                var paginationOnRequest = _executorManager.Current.CurrentState.PaginationToken;
                var result = await _executorManager.Current.RequestTurnAsync();
                try
                {
                    if (result.State.PaginationToken != paginationOnRequest)
                        return;
                    await ProduceNextListPage(result.State, result.CancellationToken);
                }
                finally
                {
                    result?.Dispose();
                }
                
            });
        }

        private Task ChangeListOrder()
        {
            return ExecuteProtected(async () =>
            {
                try
                {
                    _descSort = !_descSort;
                    // When the server returned no photos and the first item is the action bar, its
                    // label is flipped and the collection is reversed locally; otherwise a full
                    // reload asks the server for the new order.
                    if (_noPhotosFromServer && Items.Any())
                    {
                        if (Items.FirstOrDefault() is EntityMediaGalleryActionBarListItem actionBarItem)
                            actionBarItem.SortText = _descSort ? Strings.SortNewerFirst : Strings.SortOlderFirst;
                        await Items.BatchUpdate().Reverse().ApplyAsync(AliveToken);
                    }
                    else
                    {
                        // LoadDataAsync starts a new session and clears the list, so the flipped
                        // _descSort applies to the fetch.
                        IsLoadingFirstPage = true;
                        await LoadDataAsync();
                    }
                }
                finally
                {
                    IsLoadingFirstPage = false;
                }
            });
        }

        private Task ItemSelected(IListItem item)
        {
            return ExecuteProtected(async () =>
            {
                // Gallery items open the viewer with the whole model list and the index of the
                // tapped photo, found by reference. The current pagination state, sort direction
                // and total count are passed along with it.
                if (item is ISingleMediaEntity singleMediaEntityItem)
                {
                    await NavigationService.Navigate<EntityFullImageViewerViewModel, EntityFullImageViewerViewModel.Parameters>(
                        new EntityFullImageViewerViewModel.Parameters
                        {
                            CurrentMedia = _mediaModelList,
                            ImageIndex = _mediaModelList.IndexOfFirstOrDefault(c =>
                                ReferenceEquals(c, singleMediaEntityItem.Photo)),
                            CurrentState = _executorManager.Current.CurrentState,
                            DescSort = _descSort,
                            EntityId = _parameters.EntityId,
                            EntityName = _parameters.EntityName,
                            EntityType = _parameters.EntityType,
                            TotalCount = _parameters.TotalCount
                        });
                }
                else if(item is AddMediaListItem)
                {
                    // The add tile runs the same upload flow as the empty-state button.
                    await UploadPhotos();
                }
            });
        }
        /// <summary>
        /// Session initializer run by LoadDataAsync: it empties both the visible items and the
        /// model list before any page is fetched.
        /// </summary>
        private async Task InitializeList(CatchStatsListViewModelComponent.ListState state, CancellationToken cancellationToken)
        {
            await Items.ClearAsync(cancellationToken);
            _mediaModelList?.Clear();
            state.ExecutionStarted = true;
        }

        private async Task ProduceNextListPage(CatchStatsListViewModelComponent.ListState state, CancellationToken cancellationToken)
        {
            // Once a page came back with a null next token, further turns in this session do
            // nothing.
            if (state.ExecutionEnded)
                return;
            
            // Media is requested for the parent type when GetParentType returns one, otherwise for
            // the entity type itself, 20 at a time from the session's current token.
            var (page, nextToken) = await _entityMediaService.GetMedia(
                _parameters.EntityId, 
                _parameters.EntityType.GetParentType()??_parameters.EntityType,
                _descSort,
                20,
                state.PaginationToken,
                cancellationToken);
            var firstEmpty = false;
            // Checked after each await so a cancelled session leaves the shared model list and
            // state untouched.
            cancellationToken.ThrowIfCancellationRequested();
            // An empty or null model list means this is the first page after clearing: the page
            // replaces the list and firstEmpty causes the top section to be filled.
            if (_mediaModelList == null || !_mediaModelList.Any())
            {
                _mediaModelList = page.ToList();
                firstEmpty = true;
            }
            else
                _mediaModelList.AddRange(page);
            cancellationToken.ThrowIfCancellationRequested();
            state.PaginationToken = nextToken;
            // A null next token marks the last page, which makes later calls return early.
            state.ExecutionEnded = nextToken == null;

            var transformedPage = page.Select<Media, IListItem>(m => new EntityMediaGalleryListItem
            {
                Photo = m
            }).ToList();

            // One batch: on the first page the top section is switched to the action bar and add
            // tile, and the default section drops loading indicators and appends the new page's
            // items.
            var changer = Items.BatchUpdates();
            if (firstEmpty)
            {
                var topList = new List<IListItem>
                    { CreateEntityMediaGalleryActionBarListItemViewModel(), new AddMediaListItem() };
                changer = changer.WithSection(_topListSection,
                        b => b.Switch(topList));
            }
            
            await changer
                .WithDefaultSection(b => b
                    .RemoveAll<IListItem, ILoadingIndicatorListItem>()
                    .Add(transformedPage))
                .ApplyAsync(cancellationToken);
            state.ExecutionStarted = true;
            // With no media at all, an empty-state message with an upload action is shown, using
            // EntityName in its description.
            if (_mediaModelList == null || !_mediaModelList.Any())
            {
                MessageViewModelComponent.Show(
                    Strings.NoCommunityPhotosTitle,
                    string.Format(Strings.NoCommunityPhotosDescription, _parameters.EntityName),
                    _parameters.EntityType.GetNoEntitiesPlaceholder(),
                    Strings.UploadPhotos,
                    action: UploadPhotos);
            }
            _noPhotosFromServer = _mediaModelList == null || !_mediaModelList.Any();
        }

        private IListItem CreateEntityMediaGalleryActionBarListItemViewModel()
        {
            return new EntityMediaGalleryActionBarListItem
            {
                ShowSort = true,
                SortText = _descSort ? Strings.SortNewerFirst : Strings.SortOlderFirst,
                ChangeListOrderCommand = new FAMvxAsyncCommand(ChangeListOrder)
            };
        }

        /// <summary>
        /// Unverified users are sent to verification and nothing is uploaded. The picker allows up
        /// to 5 images and no videos. Picked media are shown locally first, then submitted to the
        /// outbox tied to AliveToken, and a failure removes them again. The Add message lets other
        /// galleries of the same entity show them as well.
        /// </summary>
        private Task UploadPhotos()
        {
            return ExecuteProtected(async () =>
            {
                if (!UnverifiedUserService.IsUserVerified())
                {
                    await UnverifiedUserService.HandleUnverifiedUser();
                    return;
                }
                var mediaPickerOptions = new MediaPickerOptions
                {
                    AllowImages = true,
                    AllowVideos = false,
                    MaxMedias = 5
                };
                var result = await NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(mediaPickerOptions);
                if (result is { } && result.Any())
                {
                    await AddNewLocalMedia(result);
                    await _mediaOutboxService.SubmitForUploadAndObserve(result,
                        _parameters.EntityType.GetBlobContainer(),
                        "Community Media",
                        _parameters.EntityType,
                        _parameters.EntityId, 
                        AliveToken,
                        onFailed: () => UploadedFailed(result).FireAndForget());
                    Messenger.Publish(new EntityMediaMessage(this,
                        EntityMediaOperation.Add,
                        _parameters.EntityId,
                        result));
                }
            });
        }

        /// <summary>
        /// Undoes the local addition and publishes a Remove so other instances drop the same media.
        /// </summary>
        private async Task UploadedFailed(IReadOnlyList<Media> result)
        {
            await RemoveMedia(result);
            Messenger.Publish(new EntityMediaMessage(this,
                EntityMediaOperation.Remove,
                _parameters.EntityId,
                result));
        }
        /// <summary>
        /// New media go at the front when newest-first and at the end otherwise; e.g. models [B, A]
        /// with descending order and new [C] become [C, B, A].
        /// </summary>
        private async Task AddNewLocalMedia(IEnumerable<Media> newMedia)
        {
            // Create a new instance rather than resuing the existing one, so that we don't corrupt it in case it's passed to loading items task!
            if (_descSort)
                _mediaModelList = newMedia.Concat(_mediaModelList).ToList();
            else
                _mediaModelList = _mediaModelList.Concat(newMedia).ToList();
            await RebuildList();
        }
        
        /// <summary>
        /// Drops every model contained in removeList, judged by the equality of Media, then
        /// rebuilds the list.
        /// </summary>
        private async Task RemoveMedia(IEnumerable<Media> removeList)
        {
            // Create a new instance rather than resuing the existing one, so that we don't corrupt it in case it's passed to loading items task!
            _mediaModelList = _mediaModelList.Where(c => !removeList.Contains(c)).ToList();
            await RebuildList();
        }

        /// <summary>
        /// Switches the collection to one gallery item per model in the current order, and hides
        /// the empty-state message whether or not the list now has items.
        /// </summary>
        private async Task RebuildList()
        {
            var transformedPage = _mediaModelList.Select(m => new EntityMediaGalleryListItem
            {
                Photo = m
            }).ToList<IListItem>();
            await Items.SwitchToAsync(transformedPage, AliveToken);
            MessageViewModelComponent.ShowMessage = false;
        }
        #endregion

        #region MessageObservers
        private void OnEntityMediaMessage(EntityMediaMessage message) => ExecuteProtected(async () =>
        {
            // Skips messages this instance sent itself, since it already applied them, and
            // messages for other entities.
            if (message.Sender == this || message.EntityId != _parameters?.EntityId)
                return;
            if (message.Operation == EntityMediaOperation.Add)
                await AddNewLocalMedia(message.MediaList);
            else if (message.Operation == EntityMediaOperation.Remove)
                await RemoveMedia(message.MediaList);
        });
        #endregion

        #region Save/Restore State
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // This view model adds only its serialized Parameters to the bundle.
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                // After deserializing, Prepare is run again so screen tracking is set up from the
                // restored values.
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                Prepare(_parameters);
            }
        }
        #endregion

        #region Parameters
        /// <summary>
        /// EntityName fills the empty-state text and goes to the viewer together with TotalCount.
        /// </summary>
        public class Parameters
        {
            public string EntityId { get; set; }
            public EntityType EntityType { get; set; }
            public string EntityName { get; set; }
            public int? TotalCount { get; set; }
            public string ViewNameForScreenTracking { get; set; }
        }
        #endregion
    }

    /// <summary>
    /// One tile per Media; ItemSelected matches it through ISingleMediaEntity and finds its Photo
    /// by reference.
    /// </summary>
    public class EntityMediaGalleryListItem : IListItem, ISingleMediaEntity
    {
        public Media Photo { get; set; }
    }

    /// <summary>
    /// Tile with no data; selecting it starts the upload flow.
    /// </summary>
    public class AddMediaListItem : IListItem
    {
        public AddMediaListItem()
        {
        }
    }
}
