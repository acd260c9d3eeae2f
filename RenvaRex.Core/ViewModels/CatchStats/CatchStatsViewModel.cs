/*
 * Drives a catch statistics screen for one angler or group. It shows overview totals and a chart
 * for the chosen dimension (gear, species, waters or method), plus a paged list handled by a list
 * component. Prepare copies the navigation parameters into one QueryParameters object that both
 * the overview request and the list component read, so dimension, order and filter changes made
 * here reach the list on its next reload. Initialize runs Load, which starts the list reload and
 * the overview fetch together under one cancellation source, and each new Load cancels the
 * previous one. User commands run on the thread pool inside ExecuteProtected and either reload
 * data or navigate to another screen.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Enums;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CatchStats;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using RenvaRex.Core.ViewModels.CatchStats.Helpers;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post.Utils;

namespace RenvaRex.Core.ViewModels.CatchStats
{
    /// <summary>
    /// MvvmCross passes Parameters to Prepare before Initialize runs, so everything Prepare sets up
    /// is ready by the time the first load starts.
    /// </summary>
    public class CatchStatsViewModel : BaseViewModel, IMvxViewModel<CatchStatsViewModel.Parameters>
    {
        /// <summary>
        /// Evaluates to "CatchStatsViewModelBundleKey". It is listed in BundleKeys, so the base
        /// class hands data saved under this key back to OnSerializedDataRestored.
        /// </summary>
        private const string BundleKey = nameof(CatchStatsViewModel) + "BundleKey";

        private readonly ICatchStatsService _catchStatsService;
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly IPostCreationFlowService _postCreationFlowService;
        private readonly ICatchStatsStrategyFactory _catchStatsStrategyFactory;

        /// <summary>
        /// Owns the list items, paging and list loading. It gets the same QueryParameters instance
        /// in Prepare, so it sees changes made here without being told.
        /// </summary>
        private readonly ICatchStatsListViewModelComponent _listViewModelComponent;
        
        /// <summary>
        /// Replaced on every Load and linked to AliveToken, so it is cancelled either by the next
        /// Load or when AliveToken is cancelled. ChangeListOrderAsync also borrows its token.
        /// </summary>
        private CancellationTokenSource _dimensionCancellationTokenSource;
        /// <summary>
        /// Kept only so SaveStateToBundle can serialize the original navigation parameters.
        /// </summary>
        private Parameters _parameters;
        /// <summary>
        /// Describes the entity whose catches are counted. Prepare builds a list strategy from it,
        /// and the filter screen receives it too.
        /// </summary>
        private CatchStatsEntityStrategyBundle _strategyBundle;
        
        /// <summary>
        /// Null until the first GetOverview call returns. The text properties below dereference it,
        /// so their change notifications are raised only after it has been assigned.
        /// </summary>
        private CatchStatsOverview _overviewData;

        public bool HasFiltersApplied => _queryParameters.Filters.IsFiltered;
        public CatchStatsDimension Dimension => _queryParameters.Dimension;
        /// <summary>
        /// A new chart data object is built on every read from the current overview.
        /// </summary>
        public CatchStatsChartData ChartData => new CatchStatsChartData(_overviewData);
        public string DaysFished => _overviewData.DaysFished.ToString();
        public string TotalFishCaught => _overviewData.TotalFishCaught.ToString();
        public string UniqueByDimension => _overviewData.TotalUniqueByDimension.ToString();
        public CatchStatsOrderBy ListOrder => _queryParameters.ListOrderBy;
        public FAObservableCollection<IListItem> Items => _listViewModelComponent.Items;
        
        public IMvxAsyncCommand PaginateCommand { get; }
        public IMvxAsyncCommand ChangeFiltersCommand { get; }
        public IMvxAsyncCommand<CatchStatsOrderBy> ChangeListOrderCommand { get; }
        public IMvxAsyncCommand<CatchStatsDimension> ChangeDimensionCommand { get; }
        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }
        
        public ITMvxInteraction MoveToTopInteraction { get; }
        public string TotalUniqueTitle => GetTotalUniqueTitle();
        /// <summary>
        /// The per-dimension list title in upper case. It is empty when the dimension matches no
        /// case.
        /// </summary>
        public string CatchesPerEntityListTitle => GeCatchesPerEntityListTitle().ToUpper();
        public string AlphabeticOrderTitle => GeAlphabeticOrderTitle();
        public IMessageViewModelComponent MessageViewModelComponent { get; }
        /// <summary>
        /// Registers BundleKey so the base class restores the saved parameters.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>{ BundleKey };

        /// <summary>
        /// Created with the object, so Filters is non-null before Prepare runs. Prepare overwrites
        /// the entity, dimension and order but keeps whatever filter is already set.
        /// </summary>
        private readonly QueryParameters _queryParameters = new QueryParameters();

        /// <summary>
        /// Starts true so the view shows loading before the first overview arrives.
        /// </summary>
        public bool IsLoadingOverview { get; private set; } = true;
        
        /// <summary>
        /// Set by the list component through SetIsLoadingList, which Prepare passes as
        /// LoadingChangedCallback.
        /// </summary>
        public bool IsLoadingListData { get; private set; } = true;
        
        public CatchStatsViewModel(ICoreServices coreServices,
                                    ICatchStatsService catchStatsService,
                                    ICatchStatsListViewModelComponent listViewModelComponent,
                                    IDetailsNavigationService detailsNavigationService,
                                    IMessageViewModelComponent messageViewModelComponent,
                                    IPostCreationFlowService postCreationFlowService,
                                    IMvxHelper mvxHelper,
                                    ICatchStatsStrategyFactory catchStatsStrategyFactory) : base(coreServices)
        {
            _catchStatsStrategyFactory = catchStatsStrategyFactory;
            _catchStatsService = catchStatsService;
            _listViewModelComponent = listViewModelComponent;
            _detailsNavigationService = detailsNavigationService;
            _postCreationFlowService = postCreationFlowService;
            MessageViewModelComponent = messageViewModelComponent;

            PaginateCommand = new FAMvxAsyncCommand(ProtectedPageListAsync);
            ChangeFiltersCommand = new FAMvxAsyncCommand(ChangeFiltersAsync);
            ChangeListOrderCommand = new FAMvxAsyncCommand<CatchStatsOrderBy>(ChangeListOrderAsync, null, true);
            ChangeDimensionCommand = new FAMvxAsyncCommand<CatchStatsDimension>(ChangeDimentionAsync, null, true);
            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelectedAsync);
            // Raised after the list order changes so the view can scroll back to the first item.
            MoveToTopInteraction = mvxHelper.CreateInteraction();
            ViewName = "Catch Stats";
        }

        /// <summary>
        /// Also called again from OnSerializedDataRestored, which rebuilds the strategy and
        /// re-prepares the list component from the restored parameters.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            _queryParameters.EntityType = parameter.EntityType;
            _queryParameters.EntityId = parameter.EntityId;
            _queryParameters.Dimension = parameter.Dimension;
            _queryParameters.ListOrderBy = parameter.ListOrder;
            // The list pages through the catch stats of the entity with the strategy made for it.
            _strategyBundle = new CatchStatsEntityStrategyBundle
            {
                DataEntityType = EntityType.Catch,
                ParentEntityType = parameter.EntityType,
                EntityId = parameter.EntityId,
            };

            // The component receives the shared query object by reference, a strategy built from
            // the bundle, and a badge command that opens a filtered catch list.
            _listViewModelComponent.Prepare(new CatchStatsListComponentParameters
            {
                CatchStatsStrategy = _catchStatsStrategyFactory.Create(_strategyBundle),
                LoadingChangedCallback = SetIsLoadingList,
                BadgeCommand = new FAMvxAsyncCommand<IListItem>(BadgeClickedAsync),
                Query = _queryParameters
            });
            // Lets the message component act for this view model, for example through the action
            // buttons shown in the empty states.
            MessageViewModelComponent.Initialize(this);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The first data load runs only after base initialization has finished.
            await ReloadAsync();
        }
        
        /// <summary>
        /// A cancellation leaves whatever data is already shown. Any other failure is shown through
        /// the message component and logged.
        /// </summary>
        protected override async Task ReloadAsync()
        {
            try
            {
                await Load(true);
            }
            catch (OperationCanceledException)
            {
                //Ignore cancelled exceptions and leave whatever we have currently
            }
            catch (Exception ex)
            {
                MessageViewModelComponent.Show(ex);
                Log.Exception(ex);
            }
        }

        /// <summary>
        /// shouldClearList is true on first load and on dimension change, and false after a filter
        /// change. The message is hidden first so an old empty-state message does not stay over new
        /// data.
        /// </summary>
        private async Task Load(bool shouldClearList)
        {
            MessageViewModelComponent.ShowMessage = false;
            _dimensionCancellationTokenSource?.Cancel();
            _dimensionCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            var cancellationToken = _dimensionCancellationTokenSource.Token;
                
            // Both tasks are started before anything is awaited, so the list and the overview load
            // at the same time. WhenAll then rethrows the first failure.
            var listTask = _listViewModelComponent.ReloadListAsync(shouldClearList, cancellationToken);
                
            var loadTask = LoadOverviewData(cancellationToken);
            await Task.WhenAll(loadTask, listTask);
        }

        /// <summary>
        /// Updates the overview flags and values, then decides whether an empty-state message is
        /// needed.
        /// </summary>
        private async Task LoadOverviewData(CancellationToken cancellationToken)
        {
            IsLoadingOverview = true;
            await RaisePropertyChanged(nameof(IsLoadingOverview));
            _overviewData = await _catchStatsService
                .GetOverview(_queryParameters.EntityType, _queryParameters.EntityId,
                    _queryParameters.Dimension, _queryParameters.Filters, cancellationToken);

            // A newer Load may have started during the await. Returning here leaves
            // IsLoadingOverview true for that newer load to clear, and raises no notifications for
            // stale data.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            
            IsLoadingOverview = false;
                
            // Raised only after _overviewData is assigned and the flag is cleared, so bindings
            // read the new values.
            await RaisePropertyChanged(nameof(DaysFished));
            await RaisePropertyChanged(nameof(TotalFishCaught));
            await RaisePropertyChanged(nameof(UniqueByDimension));
            await RaisePropertyChanged(nameof(IsLoadingOverview));
            await RaisePropertyChanged(nameof(ChartData));

            // Empty-state messages exist only for User and Group. Other entity types show nothing
            // when empty.
            if (_overviewData.IsEmpty)
            {
                if (_queryParameters.EntityType == EntityType.User)
                {
                    ShowEmptyMessageForAngler();
                }
                else if (_queryParameters.EntityType == EntityType.Group)
                {
                    ShowEmptyMessageForGroup();
                }
            }
        }

        /// <summary>
        /// With filters active, the message offers an UpdateFilters button that reopens the filter
        /// sheet through ChangeFiltersAsync. Without filters it only states that the group has no
        /// catches.
        /// </summary>
        private void ShowEmptyMessageForGroup()
        {
            if (HasFiltersApplied)
            {
                MessageViewModelComponent.Show(
                    Strings.NoDataAvailable,
                    Strings.NoDataAvailableRemoveSomeFilters,
                    "stats_icon",
                    Strings.UpdateFilters,
                    ChangeFiltersAsync,
                    AMVImageSize.Large,
                    ImageStyle.Square);
            }
            else
            {
                MessageViewModelComponent.Show(
                    Strings.NoDataAvailable,
                    Strings.ThisGroupDoesntHaveAnyCatches,
                    "stats_icon", 
                    imageSize:AMVImageSize.Large,
                    imageStyle: ImageStyle.Square);   
            }
        }

        private void ShowEmptyMessageForAngler()
        {
            if (HasFiltersApplied)
            {
                MessageViewModelComponent.Show(
                    Strings.NoDataAvailable,
                    Strings.NoDataAvailableRemoveSomeFilters,
                    "stats_icon",
                    Resources.Strings.UpdateFilters,
                    ChangeFiltersAsync,
                    AMVImageSize.Large,
                    ImageStyle.Square);
            }
            else
            {
                // Another angler's empty stats get a plain message. The signed-in user's own empty
                // stats instead offer an AddACatch button that runs AddCatchAsync.
                if (Preferences.UserId != _queryParameters.EntityId)
                {
                    MessageViewModelComponent.Show(
                        Strings.NoDataAvailable,
                        Strings.ThisAnglerDoesntHaveAnyCatches,
                        "stats_icon", 
                        imageSize:AMVImageSize.Large,
                        imageStyle: ImageStyle.Square);
                }
                else
                {
                    MessageViewModelComponent.Show(
                        Strings.ThisAnglerDoesntHaveAnyCatches,
                        Strings.StartTrackingYourData,
                        "stats_icon",
                        Strings.AddACatch,
                        AddCatchAsync,
                        AMVImageSize.Large,
                        ImageStyle.Square);
                }
            }
        }

        /// <summary>
        /// Unverified accounts are passed to UnverifiedUserService and do not start the catch post
        /// flow.
        /// </summary>
        private async Task AddCatchAsync()
        {
            if (!Preferences.IsAccountVerified)
            {
                await UnverifiedUserService.HandleUnverifiedUser();
            }
            else
            {
                await _postCreationFlowService.StartNewPost(AddPostTypes.Catch);
            }
        }

        /// <summary>
        /// The flag is set before the notification, so the view reads the new state.
        /// </summary>
        private async Task SetIsLoadingList(bool isLoading)
        {
            IsLoadingListData = isLoading;
            await RaisePropertyChanged(nameof(IsLoadingListData));
        }
        
        /// <summary>
        /// Static and shared by every command. It maps OperationCanceledException to a handler that
        /// does nothing, so cancelled loads are not reported as errors.
        /// </summary>
        private static Dictionary<Type, Func<Exception, Task>> IgnoreExceptions 
            = new Dictionary<Type, Func<Exception, Task>>
            {
                {typeof(OperationCanceledException), e => Task.CompletedTask}
            };

        /// <summary>
        /// Paging is skipped when Networking.ValidateConnected returns false. Otherwise the next
        /// page is requested from the list component.
        /// </summary>
        private Task ProtectedPageListAsync()
        {
            return Task.Run(async () =>
            {
                await ExecuteProtected(async () =>
                    {
                        if (!Networking.ValidateConnected())
                        {
                            return;
                        }
                        
                        await _listViewModelComponent.PageListAsync();
                    },
                    ignoreExceptions: IgnoreExceptions);
            });
        }


        /// <summary>
        /// Opens CatchFiltersViewModel as a bottom sheet with the current filters, waits for its
        /// result, and reloads only when the filter actually changed.
        /// </summary>
        private Task ChangeFiltersAsync()
        {
            return Task.Run(async () =>
            {
                await ExecuteProtected(async () =>
                    {
                        var parameters = new CatchFiltersViewModel.Parameters
                        {
                            CatchStatsStrategyBundle = _strategyBundle,
                            Filters = _queryParameters.Filters,
                        };

                        // The bottom-sheet presentation flag is passed as the string form of true.
                        var mvxBundle = new MvxBundle(new Dictionary<string, string>
                        {
                            { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() },
                        });

                        var catchStatsFilter = await NavigationService
                            .Navigate<CatchFiltersViewModel, CatchFiltersViewModel.Parameters,
                                CatchStatsFilter>(parameters, mvxBundle);

                        // A null result, or a result that SameAs reports equal to the current
                        // filter, leaves everything as it is. parameters.Filters is the current
                        // query filter object.
                        if (catchStatsFilter == null || parameters.Filters.SameAs(catchStatsFilter))
                        {
                            return;
                        }
                        _queryParameters.Filters = catchStatsFilter;
                        await RaisePropertyChanged(nameof(HasFiltersApplied));
                        // Passes false, so the existing items stay in place while the filtered
                        // data loads.
                        await Load(false);
                    },
                    ignoreExceptions: IgnoreExceptions);
            });
        }

        /// <summary>
        /// The three titles depend on the dimension, so they are raised together with it.
        /// Load(true) clears the list because items from the old dimension no longer apply.
        /// </summary>
        private Task ChangeDimentionAsync(CatchStatsDimension dimension)
        {
            return Task.Run(async () =>
            {
                await ExecuteProtected(async () =>
                    {
                        _queryParameters.Dimension = dimension;
                        await RaisePropertyChanged(nameof(Dimension));
                        await RaisePropertyChanged(nameof(TotalUniqueTitle));
                        await RaisePropertyChanged(nameof(CatchesPerEntityListTitle));
                        await RaisePropertyChanged(nameof(AlphabeticOrderTitle));
                        await Load(true);
                    },
                    ignoreExceptions: IgnoreExceptions);
            });
        }

        /// <summary>
        /// Only the list is reloaded, because the overview request does not include the order. The
        /// current Load token is used so a later Load can cancel this reload; before any Load has
        /// run, default gives a token that never cancels.
        /// </summary>
        private Task ChangeListOrderAsync(CatchStatsOrderBy order)
        {
            return Task.Run(async () =>
            {
                await ExecuteProtected(async () =>
                    {
                        _queryParameters.ListOrderBy = order;
                        await RaisePropertyChanged(nameof(ListOrder));
                        await _listViewModelComponent.ReloadListAsync(false, _dimensionCancellationTokenSource?.Token ?? default);
                        MoveToTopInteraction.Raise();
                    },
                    ignoreExceptions: IgnoreExceptions);
            });
        }

        /// <summary>
        /// Selection does nothing for items that are not IIdentifiableEntityType, and nothing for
        /// catch stats items flagged IsUnknown. Other items open their details page.
        /// </summary>
        private Task ItemSelectedAsync(IListItem item)
        {
            return Task.Run(async () =>
            {
                await ExecuteProtected(async () =>
                    {
                        if (!(item is IIdentifiableEntityType entity))
                        {
                            return;
                        }

                        if (item is ICatchStatsListItem catchStatItem && catchStatItem.IsUnknown)
                        {
                            return;
                        }
                        
                        await _detailsNavigationService.ShowDetailsAsync(entity);
                    },
                    ignoreExceptions: IgnoreExceptions);
            });
        }

        /// <summary>
        /// Builds a new filter holding only the tapped item's id, in the list that matches the
        /// current dimension, then opens the entity's catch list with it. For example, tapping id
        /// "7" under Species gives FishSpeciesIds = ["7"]. Any active screen filters are not
        /// carried over.
        /// </summary>
        private Task BadgeClickedAsync(IListItem item)
        {
            return Task.Run(async () =>
            {
                await ExecuteProtected(async () =>
                {
                    if (!(item is IId itemWithId))
                    {
                        return;
                    }

                    var id = itemWithId.Id;
                    var filters = new CatchStatsFilter();
                 
                    // For a dimension with no matching case, the filter stays empty.
                    switch (Dimension)
                    {
                        case CatchStatsDimension.Gear:
                            filters.TackleGearProductIds.Add(id);
                            break;
                        case CatchStatsDimension.Species:
                            filters.FishSpeciesIds.Add(id);
                            break;
                        case CatchStatsDimension.Waters:
                            filters.BodyOfWaterIds.Add(id);
                            break;
                        case CatchStatsDimension.Method:
                            filters.FishingTechniques.Add(id);
                            break;
                    }

                    // Only User and Group lead anywhere. The target model is a stub that carries
                    // only the entity id.
                    switch (_queryParameters.EntityType)
                    {
                        case EntityType.User:
                            await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(
                                new AnglerProfileViewModel.Parameters
                                {
                                    CatchFilters = filters,
                                    LandingPage = AnglerProfileViewModel.PageTypes.Catches,
                                    AnglerProfile = new AnglerDetailModel{Id = _queryParameters.EntityId}
                                });
                            break;
                        case EntityType.Group:
                            await NavigationService.Navigate<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(
                                new GroupDetailsViewModel.Parameters
                                {
                                    CatchFilters = filters,
                                    InitialTabIndex = GroupDetailsViewModel.TabTypes.Catches,
                                    Group = new Group{Id = _queryParameters.EntityId}
                                });
                            break;
                    }
                },
                ignoreExceptions: IgnoreExceptions);
            });
        }

        /// <summary>
        /// The same Dimension switch also backs the list and alphabetic titles below. Each returns
        /// an empty string for a dimension with no matching case.
        /// </summary>
        private string GetTotalUniqueTitle()
        {
            switch (Dimension)
            {
                case CatchStatsDimension.Gear:
                    return Strings.TotalUniqueGear;
                case CatchStatsDimension.Species:
                    return Strings.TotalUniqueSpecies;
                case CatchStatsDimension.Waters:
                    return Strings.TotalUniqueWaters;
                case CatchStatsDimension.Method:
                    return Strings.TotalUniqueMethods;
                default:
                    return "";
            }
        }

        private string GeCatchesPerEntityListTitle()
        {
            switch (Dimension)
            {
                case CatchStatsDimension.Gear:
                    return Strings.CatchesPerGear;
                case CatchStatsDimension.Species:
                    return Strings.CatchesPerSpecies;
                case CatchStatsDimension.Waters:
                    return Strings.CatchesPerWater;
                case CatchStatsDimension.Method:
                    return Strings.CatchesPerMethod;
                default:
                    return "";
            }
        }
        
        private string GeAlphabeticOrderTitle()
        {
            switch (Dimension)
            {
                case CatchStatsDimension.Gear:
                    return Strings.Gear;
                case CatchStatsDimension.Species:
                    return Strings.Species;
                case CatchStatsDimension.Waters:
                    return Strings.Waters;
                case CatchStatsDimension.Method:
                    return Strings.Method;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only the original parameters are saved. Dimension, order and filter changes made on this
        /// screen are not restored and fall back to the saved values.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        /// <summary>
        /// Data stored under other keys is ignored. The saved parameters are deserialized and
        /// passed through Prepare again.
        /// </summary>
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                Prepare(_parameters);
            }
        }
        
        /// <summary>
        /// When not set, the screen opens on Species ordered by Count.
        /// </summary>
        public class Parameters
        {
            public string EntityId { get; set; }
            public EntityType EntityType { get; set; }
            public CatchStatsDimension Dimension { get; set; } = CatchStatsDimension.Species;
            public CatchStatsOrderBy ListOrder { get; set; } = CatchStatsOrderBy.Count;
        }
        
        /// <summary>
        /// The list component's query (order, dimension, highlights and filters) plus the entity.
        /// </summary>
        public class QueryParameters : CatchStatsViewModelComponent.QueryParameters
        {
            public string EntityId { get; set; }
            public EntityType EntityType { get; set; }
            /// <summary>
            /// Reads and writes the filter stored inside HighlightsAndFilters, so the list
            /// component's base query and this view model share one filter.
            /// </summary>
            public CatchStatsFilter Filters
            {
                get => HighlightsAndFilters.Filters;
                set => HighlightsAndFilters.Filters = value;
            }

            public QueryParameters()
            {
                // Ensures HighlightsAndFilters and its Filters are never null, so
                // HasFiltersApplied can be read before any filter has been chosen.
                HighlightsAndFilters = new CatchStatsFilterHighlight { Filters = new CatchStatsFilter() };
            }
        }
    }
}
