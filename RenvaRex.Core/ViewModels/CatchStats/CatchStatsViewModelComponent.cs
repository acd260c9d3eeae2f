/*
 * Drives a catch statistics screen: it holds the current query (dimension, list order, highlights
 * and filters) and delegates data loading to a strategy built from a bundle. The same
 * QueryParameters instance is handed to the list component in Prepare, so changes made here to
 * dimension or order are made on the object that component was given. Prepare must run before
 * Initialize or any command, because it sets Strategy and AliveToken, which Load relies on. Each
 * Load cancels the previous load's token source, runs the overview, list and post-count requests,
 * then publishes messenger messages for other listeners. User actions also raise tooltip
 * interactions gated by first-time preferences, and they send marketing events.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CatchStats;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Services.TackleGear;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.CatchStats.Helpers;
using RenvaRex.Core.ViewModels.CatchStats.Messages;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.CatchStats
{
    public class CatchStatsViewModelComponent : BaseViewModelComponent, ICatchStatsViewModelComponent, IReloadEnabled
    {
        private readonly IPostCreationFlowService _postCreationFlowService;
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly ICatchStatsStrategyFactory _catchStatsStrategyFactory;
        private readonly ICatchStatsHighlightViewModelComponent _hightlightComponent;
        private readonly ISellerActionService _sellerActionService;
        private readonly ICatchStatsListViewModelComponent _listViewModelComponent;

        /// <summary>
        /// Replaced on every Load after the old one is cancelled, so results from a superseded load
        /// are dropped. It is linked to AliveToken, so it also cancels when the owner's token does.
        /// It is null until the first Load, which is why callers fall back to default
        /// (CancellationToken.None).
        /// </summary>
        private CancellationTokenSource _dimensionCancellationTokenSource;
        private IMvxViewModel _parent;
        private Parameters _parameters;

        /// <summary>
        /// Readonly and never replaced. Only its properties change: first in Prepare, then by the
        /// dimension and order commands. The list component reads this same object.
        /// </summary>
        private readonly QueryParameters _queryParameters = new();

        /// <summary>
        /// Appended to list titles by UniqueCount. It is reset to 0 when filters, dimension or
        /// parameters change, so titles drop the stale count until LoadOverviewData sets it again.
        /// </summary>
        private int _totalUniqueByDimension;

        /// <summary>
        /// Null before the first load, when the strategy cannot load, and on the reduced path where
        /// CanLoadFullData is false. The text getters then return null.
        /// </summary>
        private CatchStatsOverview _overviewData;

        private bool _canLoadFullData = true;
        private CatchStatsCount _postCountData;

        public CancellationToken AliveToken { get; private set; }
        public ICatchStatsStrategy Strategy { get; private set; }

        public bool IsLoadingOverview { get; private set; } = true;
        public bool IsLoadingListData { get; private set; } = true;

        /// <summary>
        /// Acts only when the value actually changes. Switching to true reloads through
        /// ReloadCommand. Switching to false does not reload by itself; the next Load takes the
        /// reduced path that skips the list and overview.
        /// </summary>
        public bool CanLoadFullData
        {
            get => _canLoadFullData;
            set
            {
                if (_canLoadFullData != value)
                {
                    _canLoadFullData = value;
                    if (value)
                    {
                        ReloadCommand.ExecuteIfPossible();
                    }

                    RaisePropertyChanged(nameof(ShowContent));
                    RaisePropertyChanged(nameof(ShowDimensions));
                }
            }
        }

        public bool HasFiltersApplied => _queryParameters.HighlightsAndFilters.Filters.IsFiltered;
        /// <summary>
        /// True when the highlights hold a value for the current dimension or month, as decided by
        /// CatchStatsHighlights.
        /// </summary>
        public bool HasHighlightsAppliedToCurrentDimension => Highlights.IsAppliedToDimensionOrMonth(_queryParameters.Dimension);

        public CatchStatsHighlights Highlights => _queryParameters.HighlightsAndFilters.Highlights;
        public CatchStatsDimension Dimension => _queryParameters.Dimension;

        /// <summary>
        /// Builds a new object on every read from the current overview and highlights. The final
        /// argument is true here and false in SmallChartData.
        /// </summary>
        public CatchStatsChartData ChartData => new(
            _overviewData,
            GetDisabledMonths(),
            GetHighlightedDimension(),
            GetHighlightedMonth(),
            true
        );

        /// <summary>
        /// Null whenever nothing is highlighted for the current dimension or month, so the compact
        /// chart exists only while a highlight applies.
        /// </summary>
        public CatchStatsChartData SmallChartData => HasHighlightsAppliedToCurrentDimension
                ? new(
                    _overviewData,
                    GetDisabledMonths(),
                    GetHighlightedDimension(),
                    GetHighlightedMonth(),
                    false
                )
                { CompactView = true }
                : null;

        /// <summary>
        /// These getters return null while _overviewData is null, for example during the first load
        /// or after DisplayUnableToLoad.
        /// </summary>
        public string DaysFished => _overviewData?.DaysFished.ToString();
        public string TotalFishCaught => _overviewData?.TotalFishCaught.ToString();
        public string UniqueByDimension => _overviewData?.TotalUniqueByDimension.ToString();
        public Coordinate Location => _overviewData is null ? default : _overviewData.Location;

        public CatchStatsOrderBy ListOrder => _queryParameters.ListOrderBy;

        public FAObservableCollection<IListItem> Items => _listViewModelComponent.Items;

        private bool _shouldDisplayUnableToLoad;

        /// <summary>
        /// SetProperty raises the change notification only when the value differs.
        /// </summary>
        public bool ShouldDisplayUnableToLoad { get => _shouldDisplayUnableToLoad; private set => SetProperty(ref _shouldDisplayUnableToLoad, value); }

        public IMvxAsyncCommand PaginateCommand { get; }
        public IMvxAsyncCommand ChangeFiltersCommand { get; }
        public IMvxAsyncCommand<CatchStatsOrderBy> ChangeListOrderCommand { get; }
        public IMvxAsyncCommand<CatchStatsDimension> ChangeDimensionCommand { get; }
        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }
        public IMvxAsyncCommand<int?> MonthSelectedCommand { get; }
        public IMvxAsyncCommand ReloadCommand { get; }

        public IMvxCommand UnableToLoadActionCommand { get; }

        public ITMvxInteraction MoveToTopInteraction { get; }
        public ITMvxInteraction ExpandViewInteraction { get; }

        public string CatchesPerEntityListTitle => GetCatchesPerEntityListTitle();
        public string AlphabeticOrderTitle => GetAlphabeticOrderTitle();

        public string DimensionSpeciesTitle => GetDimensionTitle(CatchStatsDimension.Species);
        public string DimensionGearTitle => GetDimensionTitle(CatchStatsDimension.Gear);
        public string DimensionWatersTitle => GetDimensionTitle(CatchStatsDimension.Waters);
        public string DimensionMethodTitle => GetDimensionTitle(CatchStatsDimension.Method);

        public string CurrentDimensionHeader => GetDimensionHeader();
        public IMessageViewModelComponent MessageViewModelComponent { get; }
        public bool ShowContent => CanLoadFullData;
        public bool ShowDimensions => true;
        public ITMvxInteraction<Tooltip> ShowTooltipInteraction { get; }
        /// <summary>
        /// Passed to ExecuteProtected by each thread-pool command. OperationCanceledException maps
        /// to a completed task, so a load cancelled by a newer one gets no handling beyond that.
        /// </summary>
        private static Dictionary<Type, Func<Exception, Task>> IgnoreExceptions { get; } = new()
        {
            [typeof(OperationCanceledException)] = _ => Task.CompletedTask,
        };

        /// <summary>
        /// Input to Prepare. Dimension defaults to Species and ListOrder to Count.
        /// HighlightsAndFilters has no default, and HasFiltersApplied, Highlights and the chart
        /// getters read it without null checks, so callers must supply it.
        /// </summary>
        public class Parameters
        {
            public ICatchStatsStrategyBundle CatchStatsStrategyBundle { get; set; }
            public CatchStatsDimension Dimension { get; set; } = CatchStatsDimension.Species;
            public CatchStatsOrderBy ListOrder { get; set; } = CatchStatsOrderBy.Count;
            public CatchStatsFilterHighlight HighlightsAndFilters { get; set; }
        }

        /// <summary>
        /// Mutable query shared with the list component. Prepare copies Parameters into it, and the
        /// commands edit it in place afterwards.
        /// </summary>
        public class QueryParameters
        {
            public CatchStatsOrderBy ListOrderBy { get; set; }
            public CatchStatsDimension Dimension { get; set; }
            public CatchStatsFilterHighlight HighlightsAndFilters { get; set; }
        }

        /// <summary>
        /// SelectSpecies and FilterByMonth come from ShowTooltipIfNeeded, HowItsCaught from
        /// ItemSelectedAsync, and FilterEvenMore from MonthSelectedAsync. Each is raised only while
        /// its preference flag is set, and the flag is cleared right after.
        /// </summary>
        public enum Tooltip
        {
            SelectSpecies,
            HowItsCaught,
            FilterByMonth,
            FilterEvenMore,
        }

        public CatchStatsViewModelComponent(ICoreServices coreServices,
            ICatchStatsListViewModelComponent listViewModelComponent,
            IMessageViewModelComponent messageViewModelComponent,
            IPostCreationFlowService postCreationFlowService,
            IDetailsNavigationService detailsNavigationService,
            IMvxHelper mvxHelper,
            ICatchStatsStrategyFactory catchStatsStrategyFactory,
            ICatchStatsHighlightViewModelComponent hightlightComponent,
            ISellerActionService sellerActionService
        ) : base(coreServices)
        {
            _listViewModelComponent = listViewModelComponent;
            _postCreationFlowService = postCreationFlowService;
            _detailsNavigationService = detailsNavigationService;
            _catchStatsStrategyFactory = catchStatsStrategyFactory;
            _hightlightComponent = hightlightComponent;
            _sellerActionService = sellerActionService;
            MessageViewModelComponent = messageViewModelComponent;

            // Reload runs on the caller's context. Paginate, order, dimension, item and month
            // commands wrap methods that move their work onto Task.Run.
            ReloadCommand = new FAMvxAsyncCommand(ReloadAsync, publishCommandRegistration: false);
            PaginateCommand = new FAMvxAsyncCommand(ProtectedPageListAsync);
            ChangeListOrderCommand = new FAMvxAsyncCommand<CatchStatsOrderBy>(ChangeListOrderAsync);
            ChangeDimensionCommand = new FAMvxAsyncCommand<CatchStatsDimension>(ChangeDimentionAsync);
            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelectedAsync);
            MonthSelectedCommand = new FAMvxAsyncCommand<int?>(MonthSelectedAsync);
            // Publishes the strategy's BundleId, leaving the reaction to whichever subscriber
            // handles an invalid strategy.
            UnableToLoadActionCommand = new FAMvxAsyncCommand(TriggerInvalidStragegyMessage, publishCommandRegistration: false);

            ExpandViewInteraction = mvxHelper.CreateInteraction();
            MoveToTopInteraction = mvxHelper.CreateInteraction();
            ShowTooltipInteraction = mvxHelper.CreateInteraction<Tooltip>();
        }

        /// <summary>
        /// Stores the token and parent, builds Strategy from the bundle, copies the parameters into
        /// the shared query, then prepares the list and message components. Nothing is loaded here;
        /// Initialize does that.
        /// </summary>
        public void Prepare(IMvxViewModel parent, Parameters parameter, CancellationToken aliveToken)
        {
            AliveToken = aliveToken;
            _parent = parent;
            _parameters = parameter;
            Strategy = _catchStatsStrategyFactory.Create(parameter.CatchStatsStrategyBundle);

            _queryParameters.Dimension = parameter.Dimension;
            _queryParameters.ListOrderBy = parameter.ListOrder;
            _queryParameters.HighlightsAndFilters = parameter.HighlightsAndFilters;

            // The list gets the same Strategy and query object, a callback that mirrors its
            // loading state into IsLoadingListData, and commands for badge and buy-now taps on its
            // items.
            _listViewModelComponent.Prepare(new CatchStatsListComponentParameters
            {
                CatchStatsStrategy = Strategy,
                LoadingChangedCallback = SetIsLoadingList,
                BadgeCommand = new FAMvxAsyncCommand<IListItem>(BadgeClickedAsync, publishCommandRegistration: false),
                ActionCommand = new FAMvxAsyncCommand<IListItem>(BuyNowClickedAsync, publishCommandRegistration: false),
                Query = _queryParameters
            });

            MessageViewModelComponent.Initialize(this);
        }

        /// <summary>
        /// The first load clears the list. The dimension tap is tracked for the starting dimension,
        /// and only after the load returns.
        /// </summary>
        public async Task Initialize()
        {
            await ReloadAsync();
            TrackDimensionTap(_queryParameters.Dimension);
        }

        /// <summary>
        /// A cancelled load returns quietly because a newer load replaced it or the owner ended.
        /// Any other failure is shown through the message component and logged.
        /// </summary>
        protected async Task ReloadAsync()
        {
            try
            {
                await Load(true);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception exception)
            {
                MessageViewModelComponent.Show(exception);
                _coreServices.Log.Exception(exception);
            }
        }

        /// <summary>
        /// shouldClearList is passed to the list reload: true empties the list first, false keeps
        /// the current items during the reload. The previous load is cancelled and a new token
        /// source is created before the strategy check, so even the unable-to-load path stops
        /// earlier work.
        /// </summary>
        private async Task Load(bool shouldClearList)
        {
            MessageViewModelComponent.ShowMessage = false;
            _dimensionCancellationTokenSource?.Cancel();
            _dimensionCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

            ShouldDisplayUnableToLoad = false;
            if (!Strategy.CanLoadData())
            {
                await DisplayUnableToLoad();
                return;
            }

            var cancellationToken = _dimensionCancellationTokenSource.Token;

            // The three requests run in parallel under one token. If any of them fails or is
            // cancelled, WhenAll rethrows to the caller, and ShowTooltipIfNeeded is skipped.
            if (CanLoadFullData)
            {
                var reloadListTask = _listViewModelComponent.ReloadListAsync(shouldClearList, cancellationToken);
                var overviewDataTask = LoadOverviewData(cancellationToken);
                var overviewCountTask = LoadOverviewCount(cancellationToken);

                await Task.WhenAll(
                    overviewDataTask,
                    reloadListTask,
                    overviewCountTask
                    );
            }
            else
            {
                // Reduced path: the overview is cleared and broadcast as null, and only the post
                // count is fetched. The list is not reloaded, and the dimension properties are
                // refreshed so bindings read the cleared state.
                _overviewData = null;
                _coreServices.Messenger.Publish(new CatchStatsOverviewChangedMessage(this, _overviewData));
                await LoadOverviewCount(cancellationToken);
                await RaiseAllDimensionRelatedPropertyChanges();
            }

            // Runs after either path. It reads Items, so on the reduced path it sees the list as
            // it stood before.
            ShowTooltipIfNeeded();
        }

        /// <summary>
        /// Order matters here. The overview is cleared and its properties are raised so bound text
        /// becomes null, then the flag is shown, then listeners receive a null overview.
        /// </summary>
        private async Task DisplayUnableToLoad()
        {
            _overviewData = null;
            await RaiseOverviewPropertiesChanged();
            ShouldDisplayUnableToLoad = true;
            _coreServices.Messenger.Publish(new CatchStatsOverviewChangedMessage(this, _overviewData));
        }

        /// <summary>
        /// Fetches the post count for the current highlights and filters. If a newer load cancelled
        /// this one, it returns without publishing, so listeners never get a count from a
        /// superseded query.
        /// </summary>
        private async Task LoadOverviewCount(CancellationToken cancellationToken)
        {
            _postCountData = await Strategy.GetPostCount(_queryParameters.HighlightsAndFilters, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _coreServices.Messenger.Publish(new CatchStatsPostCountChangedMessage(this, _postCountData));
        }

        /// <summary>
        /// Marks the overview as loading and fetches it for the current dimension and filters. If
        /// cancelled, it returns before clearing IsLoadingOverview, leaving that to the newer load.
        /// Otherwise it stores the unique count, refreshes overview bindings, shows an empty-state
        /// message if needed, and publishes the overview.
        /// </summary>
        private async Task LoadOverviewData(CancellationToken cancellationToken)
        {
            IsLoadingOverview = true;
            await RaisePropertyChanged(nameof(IsLoadingOverview));

            _overviewData = await Strategy.GetStatsOverview(
                _queryParameters.Dimension,
                _queryParameters.HighlightsAndFilters.Filters,
                cancellationToken
            );

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Feeds the list titles, for example TotalUniqueByDimension 12 makes UniqueCount
            // return " (12)".
            _totalUniqueByDimension = _overviewData.TotalUniqueByDimension;

            IsLoadingOverview = false;
            await RaiseOverviewPropertiesChanged();

            // The empty-state message is built by the strategy, with ChangeFiltersAsync and
            // AddCatchAsync passed as its callbacks.
            if (_overviewData.IsEmpty && CanLoadFullData)
            {
                MessageViewModelComponent.Show(
                    Strategy.GetEmptyStatsOverviewMessage(
                        HasFiltersApplied,
                        ChangeFiltersAsync,
                        AddCatchAsync
                        )
                    );
            }

            _coreServices.Messenger.Publish(new CatchStatsOverviewChangedMessage(this, _overviewData));
        }

        /// <summary>
        /// Raises every property derived from _overviewData or _totalUniqueByDimension, including
        /// IsLoadingOverview and both chart objects.
        /// </summary>
        private async Task RaiseOverviewPropertiesChanged()
        {
            await RaisePropertyChanged(nameof(DaysFished));
            await RaisePropertyChanged(nameof(TotalFishCaught));
            await RaisePropertyChanged(nameof(UniqueByDimension));
            await RaisePropertyChanged(nameof(CatchesPerEntityListTitle));
            await RaisePropertyChanged(nameof(AlphabeticOrderTitle));
            await RaisePropertyChanged(nameof(IsLoadingOverview));
            await RaisePropertyChanged(nameof(ChartData));
            await RaisePropertyChanged(nameof(SmallChartData));
        }

        /// <summary>
        /// Only publishes a request. A messenger subscriber opens the filter UI.
        /// </summary>
        private Task ChangeFiltersAsync()
        {
            _coreServices.Messenger.Publish(new CatchStatsChangeFiltersRequestMessage(this));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Unverified accounts go to the unverified-user handler and nothing else happens.
        /// Otherwise the parent view model is closed before catch post creation starts, tagged with
        /// the empty-message navigation source.
        /// </summary>
        protected virtual async Task AddCatchAsync()
        {
            if (!_coreServices.Preferences.IsAccountVerified)
            {
                await _coreServices.UnverifiedUserService.HandleUnverifiedUser();
                return;
            }

            await _coreServices.NavigationService.Close(_parent);

            var postCreationConfig = new PostCreationState.PostCreationConfig
            {
                Source = NavigationSources.CATCH_INTEL_EMPTY_MESSAGE
            };

            await _postCreationFlowService.StartNewPost(AddPostTypes.Catch, postCreationConfig);
        }

        /// <summary>
        /// Callback handed to the list component in Prepare, which reports its loading state
        /// through it.
        /// </summary>
        private async Task SetIsLoadingList(bool isLoading)
        {
            IsLoadingListData = isLoading;
            await RaisePropertyChanged(nameof(IsLoadingListData));
        }

        /// <summary>
        /// Runs on the thread pool. It does nothing when ValidateConnected returns false; otherwise
        /// the list component fetches its next page.
        /// </summary>
        private Task ProtectedPageListAsync()
            => Task.Run(() =>
                ExecuteProtected(async () =>
                {
                    if (!_coreServices.Networking.ValidateConnected())
                    {
                        return;
                    }

                    await _listViewModelComponent.PageListAsync();
                }, IgnoreExceptions)
            );

        /// <summary>
        /// Called from outside after the shared filter object has been changed. It clears the
        /// unique count, refreshes filter-dependent titles, and reloads without clearing the list.
        /// </summary>
        public async Task FiltersChangedAsync()
        {
            _totalUniqueByDimension = 0;

            await RaisePropertyChanged(nameof(CatchesPerEntityListTitle));
            await RaisePropertyChanged(nameof(HasFiltersApplied));
            await RaisePropertyChanged(nameof(AlphabeticOrderTitle));

            await Load(false);
            return;
        }

        /// <summary>
        /// Like FiltersChangedAsync, but it also refreshes dimension and highlight bindings and
        /// clears the list on reload, since dimension and order may have changed as well.
        /// </summary>
        public async Task ParametersResetAsync()
        {
            _totalUniqueByDimension = 0;

            await RaisePropertyChanged(nameof(CurrentDimensionHeader));
            await RaisePropertyChanged(nameof(Dimension));
            await RaisePropertyChanged(nameof(CatchesPerEntityListTitle));
            await RaisePropertyChanged(nameof(AlphabeticOrderTitle));
            await RaisePropertyChanged(nameof(HasFiltersApplied));
            await RaisePropertyChanged(nameof(HasHighlightsAppliedToCurrentDimension));

            await Load(true);
            return;
        }

        /// <summary>
        /// The dimension is written to the shared query before any property is raised, so getters
        /// and the list reload read the new value. Load(true) clears the list, and the tap is
        /// tracked only after Load returns.
        /// </summary>
        private Task ChangeDimentionAsync(CatchStatsDimension dimension)
            => Task.Run(() =>
                ExecuteProtected(async () =>
                {
                    ExpandViewInteraction.Raise();

                    _queryParameters.Dimension = dimension;
                    _totalUniqueByDimension = 0;

                    await RaisePropertyChanged(nameof(CurrentDimensionHeader));
                    await RaisePropertyChanged(nameof(Dimension));
                    await RaisePropertyChanged(nameof(CatchesPerEntityListTitle));
                    await RaisePropertyChanged(nameof(AlphabeticOrderTitle));
                    await RaisePropertyChanged(nameof(HasHighlightsAppliedToCurrentDimension));

                    await Load(true);

                    TrackDimensionTap(dimension);
                }, IgnoreExceptions)
            );

        /// <summary>
        /// Reloads only the list, keeping its items, under the current load's token, so a later
        /// Load cancels this reload. The view scrolls to the top once it finishes.
        /// </summary>
        private Task ChangeListOrderAsync(CatchStatsOrderBy order)
            => Task.Run(() =>
                ExecuteProtected(async () =>
                {
                    ExpandViewInteraction.Raise();

                    _queryParameters.ListOrderBy = order;
                    await RaisePropertyChanged(nameof(ListOrder));

                    await _listViewModelComponent.ReloadListAsync(false, _dimensionCancellationTokenSource?.Token ?? default);

                    MoveToTopInteraction.Raise();
                }, IgnoreExceptions));

        /// <summary>
        /// Toggles the highlight for the tapped item in the current dimension. Items that are not
        /// ICatchStatsListItem are ignored. The highlight before the toggle is saved so tracking
        /// can describe the change.
        /// </summary>
        private Task ItemSelectedAsync(IListItem item)
            => Task.Run(() =>
                ExecuteProtected(async () =>
            {
                if (item is not ICatchStatsListItem listItem)
                {
                    return;
                }

                var highlights = _queryParameters.HighlightsAndFilters.Highlights;
                var initialHighlight = _hightlightComponent.HighlightPerDimention(highlights, _queryParameters.Dimension);

                // A false return means nothing changed, so no refresh, message or tracking
                // happens.
                if (!_hightlightComponent.ToogleHighlightForDimension(highlights, listItem, _queryParameters.Dimension))
                {
                    return;
                }

                // The overview is not refetched; only the list's highlight state, the dimension
                // bindings and the post count are refreshed, in parallel.
                await Task.WhenAll(
                    _listViewModelComponent.HighlightChangedAsync(),
                    RaiseAllDimensionRelatedPropertyChanges(),
                    LoadOverviewCount(_dimensionCancellationTokenSource?.Token ?? default)
                );

                // Fat filter tooltips
                if (_queryParameters.Dimension == CatchStatsDimension.Species && _coreServices.Preferences.IsFirstTimeLocalIntelHowItsCaught)
                {
                    ShowTooltipInteraction.Raise(Tooltip.HowItsCaught);
                    _coreServices.Preferences.IsFirstTimeLocalIntelHowItsCaught = false;
                }

                // Read again after the toggle, so initialHighlight and this value give the before
                // and after names for tracking.
                var highlight = _hightlightComponent.HighlightPerDimention(highlights, _queryParameters.Dimension);
                _coreServices.Messenger.Publish(new CatchStatsHighlightChangedMessage(this));

                TrackHighlightChanged(
                    highlights,
                    _queryParameters.Dimension.ToString().ToLower(),
                    ProduceHighlightChangeForDebug(initialHighlight?.Name, highlight?.Name)
                );
            }, IgnoreExceptions));

        private Task TriggerInvalidStragegyMessage()
        {
            _coreServices.Messenger.Publish(new CatchStatsStrategyInvalidMessage(this, Strategy.BundleId));
            return Task.CompletedTask;
        }

        /// <summary>
        /// A null month gives null, so ProduceHighlightChangeForDebug treats it as having no month
        /// highlight.
        /// </summary>
        private string FormatMonth(int? month)
            => month.HasValue ? CatchStatsChartData.FormatDate(month.Value) : null;

        /// <summary>
        /// Describes the change for tracking. For example, old "Pike" and new "Perch" gives
        /// "changed from Pike to Perch", null and "Pike" gives "added Pike", "Pike" and null gives
        /// "removed Pike", and two nulls gives the fallback text.
        /// </summary>
        private string ProduceHighlightChangeForDebug(string oldHighlight, string newHighlight)
        {
            if (oldHighlight is not null && newHighlight is not null)
            {
                return $"changed from {oldHighlight} to {newHighlight}";
            }

            if (newHighlight is not null)
            {
                return $"added {newHighlight}";
            }

            if (oldHighlight is not null)
            {
                return $"removed {oldHighlight}";
            }

            return "change was not tracked";
        }

        /// <summary>
        /// Sends the full highlight state after the change, not only the part that changed. Each id
        /// or month is null when that part is not highlighted.
        /// </summary>
        private void TrackHighlightChanged(CatchStatsHighlights highlights, string dimension, string action)
        {
            var trackingParams = new Dictionary<string, object>
            {
                { "view", Strategy.EntityTypeName.ToLower() },
                { "species_id", highlights.Species?.Id },
                { "gear_id", highlights.Gear?.Id },
                { "technique_id", highlights.Technique?.Id },
                { "water_id", highlights.Water?.Id },
                { "month", highlights.Month?.ToString() },
                { "dimension", dimension },
                { "action", action },
            };

            _coreServices.MarketingTracker.TrackEvent("fishing_intel_highlight_changed", trackingParams);
        }

        /// <summary>
        /// Sets or clears the month highlight; SetMonthHighlighted receives the current overview,
        /// which may be null. Unlike ItemSelectedAsync, it refreshes highlight state and bindings
        /// first, then reloads the list, keeping its items, and the post count in parallel.
        /// </summary>
        private Task MonthSelectedAsync(int? month)
            => Task.Run(() =>
                ExecuteProtected(async () =>
                {
                    ExpandViewInteraction.Raise();

                    var highlights = _queryParameters.HighlightsAndFilters.Highlights;
                    // Formatted before the change so tracking can compare the old and new month
                    // text.
                    var initialHighlight = FormatMonth(highlights.Month);

                    if (!_hightlightComponent.SetMonthHighlighted(highlights, _overviewData, month))
                    {
                        return;
                    }

                    await _listViewModelComponent.HighlightChangedAsync();
                    await RaiseAllDimensionRelatedPropertyChanges();

                    await Task.WhenAll(
                        _listViewModelComponent.ReloadListAsync(false, _dimensionCancellationTokenSource?.Token ?? default),
                        LoadOverviewCount(_dimensionCancellationTokenSource?.Token ?? default)
                    );

                    // Fat filter tooltips
                    if (_queryParameters.Dimension == CatchStatsDimension.Gear && _coreServices.Preferences.IsFirstTimeLocalIntelFilterEvenMore)
                    {
                        ShowTooltipInteraction.Raise(Tooltip.FilterEvenMore);
                        _coreServices.Preferences.IsFirstTimeLocalIntelFilterEvenMore = false;
                    }

                    _coreServices.Messenger.Publish(new CatchStatsHighlightChangedMessage(this));

                    TrackHighlightChanged(
                        highlights,
                        "month",
                        ProduceHighlightChangeForDebug(initialHighlight, FormatMonth(highlights.Month))
                    );
                }, IgnoreExceptions)
            );

        /// <summary>
        /// Opens the details for a badge tap. The item must be identifiable, and stats items marked
        /// IsUnknown are skipped. Every badge uses the strategy's WaterNavigationSource as the
        /// source.
        /// </summary>
        private Task BadgeClickedAsync(IListItem item)
            => Task.Run(() => ExecuteProtected(async () =>
            {
                if (item is not IIdentifiableEntityType identifiableEntity)
                {
                    return;
                }

                if (item is ICatchStatsListItem statsItem && statsItem.IsUnknown)
                {
                    return;
                }

                var preferences = new DetailsPreferences
                {
                    Source = Strategy.WaterNavigationSource
                };

                await _detailsNavigationService.ShowDetailsAsync(identifiableEntity, preferences);
            }, IgnoreExceptions));

        /// <summary>
        /// Only buy-now gear items proceed. The tracking context records the item as a TackleGear
        /// entity with its response id, uses the item id as the product id, and sets the screen
        /// name.
        /// </summary>
        private Task BuyNowClickedAsync(IListItem item)
            => Task.Run(() => ExecuteProtected(async () =>
            {
                if (item is not TackleGearBuyNowCatchStatsListItem buyNowItem)
                {
                    return;
                }

                var trackingContext = TrackingContext.From(null)
                    .WithEntity(buyNowItem.ResponseId, EntityType.TackleGear, buyNowItem.Id)
                    .WithProductId(buyNowItem.Id)
                    .WithScreen("catch_intel");

                await _sellerActionService.BuyNowAsync(
                    buyNowItem.Stores, (string)buyNowItem.Name,
                    buyNowItem.Id,
                    trackingContext);
            }, IgnoreExceptions));

        /// <summary>
        /// Raised after highlight changes. These cover the charts and the four dimension tab
        /// titles, which show highlighted names.
        /// </summary>
        private async Task RaiseAllDimensionRelatedPropertyChanges()
        {
            await RaisePropertyChanged(nameof(ChartData));
            await RaisePropertyChanged(nameof(Highlights));
            await RaisePropertyChanged(nameof(DimensionSpeciesTitle));
            await RaisePropertyChanged(nameof(DimensionGearTitle));
            await RaisePropertyChanged(nameof(DimensionMethodTitle));
            await RaisePropertyChanged(nameof(DimensionWatersTitle));
            await RaisePropertyChanged(nameof(HasHighlightsAppliedToCurrentDimension));
            await RaisePropertyChanged(nameof(SmallChartData));
        }

        /// <summary>
        /// Count suffix for titles: 0 gives an empty string, 7 gives " (7)".
        /// </summary>
        private string UniqueCount()
            => _totalUniqueByDimension > 0 ? $" ({_totalUniqueByDimension})" : string.Empty;

        /// <summary>
        /// Upper-cased label plus count, for example Species with 7 unique entries gives the
        /// upper-cased species label followed by " (7)". An unmatched dimension yields only the
        /// suffix.
        /// </summary>
        private string GetCatchesPerEntityListTitle() => Dimension switch
        {
            CatchStatsDimension.Gear => Strings.CatchesByGear.ToUpper() + UniqueCount(),
            CatchStatsDimension.Species => Strings.CatchesBySpecies.ToUpper() + UniqueCount(),
            CatchStatsDimension.Waters => Strings.CatchesByWater.ToUpper() + UniqueCount(),
            CatchStatsDimension.Method => Strings.CatchesByMethod.ToUpper() + UniqueCount(),
            _ => UniqueCount()
        };

        /// <summary>
        /// Same pattern as GetCatchesPerEntityListTitle, but the plain label is not upper-cased.
        /// </summary>
        private string GetAlphabeticOrderTitle() => Dimension switch
        {
            CatchStatsDimension.Gear => Strings.Gear + UniqueCount(),
            CatchStatsDimension.Species => Strings.Species + UniqueCount(),
            CatchStatsDimension.Waters => Strings.Waters + UniqueCount(),
            CatchStatsDimension.Method => Strings.Method + UniqueCount(),
            _ => UniqueCount()
        };

        /// <summary>
        /// Header without the count suffix, and empty for an unmatched dimension.
        /// </summary>
        private string GetDimensionHeader() => Dimension switch
        {
            CatchStatsDimension.Gear => Strings.CatchesByGear,
            CatchStatsDimension.Species => Strings.CatchesBySpecies,
            CatchStatsDimension.Waters => Strings.CatchesByWater,
            CatchStatsDimension.Method => Strings.CatchesByMethod,
            _ => ""
        };

        /// <summary>
        /// A highlighted entity's name replaces the tab label, for example a highlighted gear shows
        /// its name instead of the Gear label. Waters reads the Water highlight and Method reads
        /// Technique.
        /// </summary>
        private string GetDimensionTitle(CatchStatsDimension dimension)
        {
            var highlights = _queryParameters.HighlightsAndFilters.Highlights;
            return dimension switch
            {
                CatchStatsDimension.Gear => highlights?.Gear?.Name ?? Strings.Gear,
                CatchStatsDimension.Species => highlights?.Species?.Name ?? Strings.Species,
                CatchStatsDimension.Waters => highlights?.Water?.Name ?? Strings.Waters,
                CatchStatsDimension.Method => highlights?.Technique?.Name ?? Strings.Method,
                _ => ""
            };
        }

        private IReadOnlyList<bool> GetDisabledMonths() => _queryParameters.HighlightsAndFilters.Highlights.DisabledMonths;

        private Highlight GetHighlightedDimension() => _hightlightComponent.HighlightPerDimention(
            _queryParameters.HighlightsAndFilters.Highlights,
            _queryParameters.Dimension
        );

        private int? GetHighlightedMonth() => _queryParameters.HighlightsAndFilters.Highlights.Month;

        /// <summary>
        /// Shows at most one tooltip per call because of the else-if. SelectSpecies also needs list
        /// items to be present. Clearing the flag after raising means each tooltip appears once per
        /// preference store.
        /// </summary>
        private void ShowTooltipIfNeeded()
        {
            if (_coreServices.Preferences.IsFirstTimeLocalIntelSelectSpecies && _queryParameters.Dimension == CatchStatsDimension.Species && Items.Any())
            {
                ShowTooltipInteraction.Raise(Tooltip.SelectSpecies);
                _coreServices.Preferences.IsFirstTimeLocalIntelSelectSpecies = false;
            }
            else if (_coreServices.Preferences.IsFirstTimeLocalIntelFilterByMonth && _queryParameters.Dimension == CatchStatsDimension.Gear)
            {
                ShowTooltipInteraction.Raise(Tooltip.FilterByMonth);
                _coreServices.Preferences.IsFirstTimeLocalIntelFilterByMonth = false;
            }
        }

        /// <summary>
        /// Called after the initial load and after each dimension change.
        /// </summary>
        private void TrackDimensionTap(CatchStatsDimension dimension)
        {
            var trackingParams = new Dictionary<string, object>
            {
                { "dimension", dimension.ToString().ToLower() },
                { "view", Strategy.EntityTypeName.ToLower() },
            };

            _coreServices.MarketingTracker.TrackEvent("fishing_intel_dimension_tap", trackingParams);
        }
    }
}
