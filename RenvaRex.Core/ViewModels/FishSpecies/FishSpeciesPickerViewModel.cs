/*
 * Lets the user pick several fish species, showing either a default list of recently used and
 * regionally common species or paged search results, and returning the picked species when the
 * user goes back. SelectedItems, the tag strip, is the record of what is picked; each species row
 * copies its IsSelected flag from it when the row is built, and later changes are mirrored in both
 * places by hand. Search and Paginate run as turns of one debouncer and pass the search term and
 * pagination token between them through its shared ListState. Prepare must run before Initialize,
 * which reads the parameters to seed the tags, and going back writes every picked species to the
 * recently used store before closing with the result.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Lists.Items.FishSpecies;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FishSpecies.Utils;
using RenvaRex.Core.ViewModels.Favorites;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FishSpecies
{
    public class FishSpeciesPickerViewModel
        : BaseViewModel,
            IMvxViewModel<FishSpeciesPickerViewModel.Parameters, IEnumerable<IdDescription<string>>>
    {
        /// <summary>
        /// Names the single entry this view model adds to the saved bundle; SaveStateToBundle and
        /// OnSerializedDataRestored both match on it.
        /// </summary>
        private const string BundleKey = "FishSpeciesPickerViewModelBundleKey";
        /// <summary>
        /// Number of species asked for per search request, for the first page and for every later
        /// page alike.
        /// </summary>
        private const int PAGE_SIZE = 50;
        private readonly IRecentlyUsedManager _recentlyUsedManager;
        private readonly IFishSpeciesDataLoader _fishSpeciesDataLoader;
        private readonly ILocationService _locationService;
        /// <summary>
        /// Holds the ListState that Search creates and Paginate continues; its IsInitialized and
        /// CurrentState are read before any turn is requested.
        /// </summary>
        private readonly ITurnExecutorWithDebouncer<ListState> _debouncer;
        private Parameters _parameters;
        private string _searchTerm;
        /// <summary>
        /// Null until the first default load fetches it, then kept for the view model's lifetime,
        /// so clearing a search reuses it without a second fetch; while it is null the default list
        /// also shows a loading row.
        /// </summary>
        private IList<FishSpeciesSummaryModel> _fishSpeciesCommonInRegionList;

        public override async Task SearchTextCleared()
        {
            SearchTerm = null;
            await LoadDataAsync();
        }

        /// <summary>
        /// Private so the term only changes through Search and SearchTextCleared; each set
        /// re-evaluates ShowFavorites.
        /// </summary>
        private string SearchTerm
        {
            get => _searchTerm;
            set
            {
                _searchTerm = value;
                RaisePropertyChanged(() => ShowFavorites);
            }
        }

        public bool ShowFavorites => string.IsNullOrEmpty(_searchTerm);
        /// <summary>
        /// Not raised automatically; code that changes SelectedItems raises this property itself
        /// afterwards.
        /// </summary>
        public bool ShowSelectedItems => SelectedItems?.Any() ?? false;
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        protected override IList<string> BundleKeys { get; set; } =
            new List<string>
            {
                BundleKey
            };

        public FAObservableCollection<TagListItem> SelectedItems { get; } =
            new RenvaRex.Core.Lists.Collections.FAObservableCollection<RenvaRex.Core.ViewModels.Groups.Utils.TagListItem>();

        public FAObservableCollection<IListItem> Items { get; set; } =
            new RenvaRex.Core.Lists.Collections.FAObservableCollection<RenvaRex.Core.Lists.Items.Common.IListItem>();

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public IMvxAsyncCommand<IListItem> ToggleItemSelectedCommand { get; private set; }

        public IMvxAsyncCommand NavigateToFavoritesCommand { get; }

        public IMvxAsyncCommand<string> SearchCommand { get; }

        public IMvxAsyncCommand PaginateCommand { get; }

        public FishSpeciesPickerViewModel(
            ICoreServices coreServices,
            IRecentlyUsedManager recentlyUsedManager,
            ILocationService locationService,
            IFishSpeciesDataLoader fishSpeciesDataLoader,
            ITurnExecutorFactory turnExecutorFactory,
            IMessageViewModelComponent messageViewModelComponent)
            : base(coreServices)
        {
            _locationService = locationService;
            _recentlyUsedManager = recentlyUsedManager;
            _fishSpeciesDataLoader = fishSpeciesDataLoader;
            _debouncer = turnExecutorFactory.NewExecutorManagerWithDebouncer<ListState>();
            MessageViewModelComponent = messageViewModelComponent;
            ToggleItemSelectedCommand =
                new FAMvxAsyncCommand<IListItem>(ToggleItemSelected);
            NavigateToFavoritesCommand = new FAMvxAsyncCommand(NavigateToFavorites);
            SearchCommand = new FAMvxAsyncCommand<string>(Search, null, true);
            PaginateCommand = new FAMvxAsyncCommand(Paginate);
        }

        /// <summary>
        /// Only stores the parameters; Initialize dereferences them, so it throws if this has not
        /// run first.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            MessageViewModelComponent.Initialize(this);
            // The preselected species become tags before any row exists, so rows built later find
            // their ids in SelectedItems and start out selected.
            await SelectedItems.AddRangeAsync(_parameters.SelectedFishSpecies?.Select(f => CreateTagListItem(f.Id, f.Description)).ToList(), AliveToken);
            await LoadDataAsync();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            ExecuteProtected(() =>
            {
                // Cancels only a close that is still pending and only when the view is really
                // finishing, so whoever awaits the source is released.
                if (viewFinishing && CloseCompletionSource != null
                    && !CloseCompletionSource.Task.IsCompleted
                    && !CloseCompletionSource.Task.IsFaulted)
                {
                    CloseCompletionSource?.TrySetCanceled();
                }

                base.ViewDestroy(viewFinishing);
            });
        }

        /// <summary>
        /// Blank input returns to the default list; otherwise the term is stored at once, and the
        /// query runs later in a delayed debouncer turn whose page replaces everything below the
        /// results header.
        /// </summary>
        private Task Search(string searchTerm)
        {
            return ExecuteProtected(async () =>
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(searchTerm))
                    {
                        await SearchTextCleared();
                        return;
                    }

                    // Only the switch from the default list into search mode rebuilds the list as
                    // a header plus a spinner; later keystrokes leave the current results on
                    // screen until the new page arrives.
                    if (string.IsNullOrWhiteSpace(SearchTerm))
                    {
                        await Items
                            .BatchUpdate()
                            .Clear()
                            .Add(new List<IListItem>
                            {
                                GetSearchHeader(),
                                new LoadingIndicatorListItem()
                            })
                            .ApplyAsync(AliveToken);
                    }

                    // Set before the debounce wait so ShowFavorites flips immediately, and so the
                    // no-results message and the missing-species report read this term.
                    SearchTerm = searchTerm;
                    var args = new SearchArgs
                    {
                        SearchTerm = searchTerm
                    };

                    using (var debounce = await _debouncer.RequestBuilder()
                                     .SetExecutionTime(Debouncer.ExecutionTime.Delayed)
                                     .SetExtraDelay(ProduceExtraDelay(args))
                                     .RunAsync(AliveToken)
                                     .ConfigureAwait(false))
                    {
                        // The turn's token is checked after each await, so a cancelled turn stops
                        // before it writes to state or Items.
                        debounce.CancellationToken.ThrowIfCancellationRequested();
                        var cancellationToken = debounce.CancellationToken;
                        var state = debounce.State;
                        state.Args = args;

                        // The first page of a new search is requested without a pagination token,
                        // and the token it returns is what later Paginate calls continue from.
                        var (itemsPage, token) = await LoadSearchPage(state.Args.SearchTerm, null);
                        
                        cancellationToken.ThrowIfCancellationRequested();

                        state.PaginationToken = token;
                        // A blank token from the loader means there are no further pages, which
                        // also hides the trailing spinner.
                        state.ExecutionEnded = HasEnded(state.PaginationToken);
                        state.Args = args;
                        MessageViewModelComponent.ShowMessage = false;
                        // The range runs from the item after the first one to the last item, so
                        // the "Top Results" header stays and everything below it is swapped; for
                        // example [header, spinner] becomes [header, fifty rows, spinner].
                        ListRange<IListItem> position =
                            Items.TopPosition().Next().Take(Items.BottomPosition());

                        await Items.BatchUpdate()
                            .Switch(position, itemsPage)
                            .Add(GetMoreLoadingIndicator(state.ExecutionEnded))
                            .ApplyAsync(cancellationToken);

                        state.ExecutionStarted = true;
                        cancellationToken.ThrowIfCancellationRequested();
                        // An empty first page shows a message whose action opens the
                        // missing-species screen with the current term.
                        if (itemsPage == null || !itemsPage.Any())
                        {
                            MessageViewModelComponent.Show("",
                                string.Format(
                                    Resources.Strings.LooksLikeXDidNotYieldAnyResults,
                                    SearchTerm),
                                "placeholder_no_catches",
                                Resources.Strings.ReportAMissingSpecies,
                                ReportMissingFishSpecies);
                        }
                    }

                    return;
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    Log.Exception(e);
                    ShowErrorMessage(e);
                }
            });
        }

        /// <summary>
        /// Hands the current search term to the add-missing-species screen as the proposed name.
        /// </summary>
        private Task ReportMissingFishSpecies()
        {
            return ExecuteProtected(async () =>
            {
                var parameter = new AddMissingSpeciesViewModel.Parameter
                {
                    FishSpeciesName = SearchTerm
                };
                await NavigationService.Navigate<AddMissingSpeciesViewModel, AddMissingSpeciesViewModel.Parameter>(
                    parameter);
            });
        }

        private Task Paginate()
        {
            return ExecuteProtected(async () =>
            {
                // The default list never sets a token, so pagination does nothing until a search
                // has returned one.
                if (_debouncer.IsInitialized == false
                    || string.IsNullOrEmpty(_debouncer.CurrentState.PaginationToken))
                {
                    return;
                }

                // The token is captured before waiting for the session and compared afterwards: if
                // two requests both capture "t1" and the first moves the state to "t2", the second
                // sees "t1" differ from "t2" and returns instead of loading the same page twice.
                var paginationOnRequest = _debouncer.CurrentState.PaginationToken;
                using var debounce = await _debouncer.RequestBuilder()
                    .RunOnCurrentSessionAsync()
                    .ConfigureAwait(false);
                var cancellationToken = debounce.CancellationToken;
                var state = debounce.State;
                if (cancellationToken.IsCancellationRequested
                    || CanPaginate(paginationOnRequest, state) == false)
                {
                    return;
                }

                var (itemsPage, token) = await LoadSearchPage(state.Args.SearchTerm, state.PaginationToken);

                state.PaginationToken = token;
                state.ExecutionEnded = HasEnded(token);

                // Every loading row is dropped, the page is appended, and a new spinner goes at
                // the end only if more pages remain.
                await Items.BatchUpdate()
                    .RemoveAll<IListItem, ILoadingIndicatorListItem>()
                    .Add(itemsPage)
                    .Add(GetMoreLoadingIndicator(state.ExecutionEnded))
                    .ApplyAsync(cancellationToken);
            });
        }

        private Task ShowDetails(IListItem item)
        {
            return ExecuteProtected(async () =>
            {
                // Headers and loading rows have no details, so they are ignored.
                if (!(item is SelectableFishSpeciesListItem listItem))
                {
                    return;
                }

                var parameters = new PagedFishSpeciesDetailViewModel.Parameters
                    (listItem.Id, (string)listItem.Name, listItem.Photo);
                await NavigationService.Navigate<PagedFishSpeciesDetailViewModel, PagedFishSpeciesDetailViewModel.Parameters>(parameters);
            });
        }

        /// <summary>
        /// Flips the row's flag, adds or removes the matching tag, then refreshes that row; a null
        /// item or any non-species item falls through the type check and changes nothing.
        /// </summary>
        private Task ToggleItemSelected(IListItem item)
        {
            return ExecuteProtected(async () =>
            {
                if (!(item is SelectableFishSpeciesListItem listItem))
                {
                    return;
                }

                var updater = Items.BatchUpdate();
                listItem.IsSelected = !listItem.IsSelected;
                if (listItem.IsSelected)
                {
                    await SelectedItems.AddAsync(CreateTagListItem(listItem.Id, (string)listItem.Name), AliveToken);
                }
                else
                {
                    await SelectedItems
                        .RemoveFirstAsync(i => i.Id == listItem.Id, AliveToken);
                }

                updater.ItemRefreshed(Items.ItemPosition(listItem));
                await updater.ApplyAsync(AliveToken);

                // Raised by hand because the tag collection does not update ShowSelectedItems
                // itself.
                await RaisePropertyChanged(nameof(ShowSelectedItems));
            });
        }

        /// <summary>
        /// Opens favorites in multi-pick mode and merges what comes back into the current
        /// selection.
        /// </summary>
        private Task NavigateToFavorites()
        {
            return ExecuteProtected(async () =>
            {
                var parameters = new FavoritesListViewModel.Parameters(
                    EntityType.FishSpecies, ListMode.MultiPick, false, false);

                var result =
                    await NavigationService.Navigate<FavoritesListViewModel, FavoritesListViewModel.Parameters,
                        FavoritesListViewModel.Result>(parameters);
                // A cancelled or empty favorites result leaves the selection unchanged.
                if (result?.FavoriteEntities?.Any() != true)
                {
                    return;
                }

                var selectedTagItems = new List<TagListItem>();
                foreach (var item in result.Items)
                {
                    // The row already on screen is preferred so that flagging it changes what the
                    // user sees; otherwise the favorites item itself is used.
                    var selectedItem = Items.FirstOrDefault(i => (i as FAListDataItem)?.Id == item.Id)
                                       as FAListDataItem ?? item;
                    // Ids that already have a tag are skipped, so picking a species twice does not
                    // give it a second tag.
                    if (!SelectedItems.Any(i => i.Id == selectedItem.Id))
                    {
                        selectedItem.IsSelected = true;
                        selectedTagItems.Add(
                            CreateTagListItem(selectedItem.Id, (string)selectedItem.Title));
                    }
                }

                await SelectedItems.AddRangeAsync(selectedTagItems, AliveToken);
                await RaisePropertyChanged(nameof(ShowSelectedItems));
                
                // A second pass marks and refreshes every visible species row whose id came back,
                // including rows that were already selected, so the list matches the tags.
                var selectedIds = result.Items.Select(i => i.Id).ToList();
                var items = Items.Where(i => i is SelectableFishSpeciesListItem)
                    .Cast<SelectableFishSpeciesListItem>()
                    .Where(i => selectedIds.Contains(i.Id));
                var updater = Items.BatchUpdate();
                foreach (SelectableFishSpeciesListItem item in items)
                {
                    item.IsSelected = true;
                    updater.ItemRefreshed(Items.ItemPosition(item));
                }

                await updater.ApplyAsync(AliveToken);
            });
        }

        /// <summary>
        /// Runs when a tag's delete action fires: the tag is removed first, then the visible row is
        /// toggled, which unselects it; its own remove call then finds no tag left.
        /// </summary>
        private Task ItemRemoved(string id)
        {
            return ExecuteProtected(async () =>
            {
                await SelectedItems.RemoveFirstAsync(i => i.Id == id, AliveToken);

                var item = Items?.FirstOrDefault(i =>
                    i is SelectableFishSpeciesListItem listItem && listItem.Id == id);
                // If the species is not in the list, item is null and the toggle returns without
                // change.
                await ToggleItemSelected(item);
            });
        }

        /// <summary>
        /// Builds the result in tag order, records each species as recently used, then closes; on
        /// failure it shows an alert and returns false.
        /// </summary>
        protected override async Task<bool> BackAsync()
        {
            try
            {
                var result = SelectedItems.Select(i => new IdDescription<string>
                {
                    Id = i.Id,
                    Description = i.Name
                }).ToList();

                result.ForEach(f =>
                {
                    var selectedItem = Items?.FirstOrDefault(i =>
                        i is SelectableFishSpeciesListItem listItem && listItem.Id == f.Id);
                    // The photo comes from the visible row when there is one; a species picked
                    // off-screen is recorded without a photo.
                    var selectedSearchedItem = selectedItem as SelectableFishSpeciesListItem;
                    _recentlyUsedManager.Add(f.Id, f.Description, null, selectedSearchedItem?.Photo,
                        EntityType.FishSpecies);
                });

                await NavigationService.Close(this, result);
                return true;
            }
            catch (Exception exception)
            {
                UserInteraction.LowPriorityAlert(Resources.Strings.GeneralAppErrorMessage, AlertLength.Long);
                Log.Exception(exception);
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the default list: recently used species first, then species common in the
        /// region, with a spinner shown only while the regional list is not yet cached.
        /// </summary>
        protected override async Task LoadDataAsync()
        {
            try
            {
                MessageViewModelComponent.ShowMessage = false;
                // Starts a turn to run at once; the turn itself is not used, as AliveToken drives
                // the list updates here.
                using var debounce = await _debouncer.RequestBuilder()
                    .SetExecutionTime(Debouncer.ExecutionTime.Now)
                    .RunAsync(AliveToken).ConfigureAwait(false);
                await Items.BatchUpdate()
                    .Clear()
                    .Add(GetTopInRegionLoadingIndicator())
                    .ApplyAsync(AliveToken);

                var list = new List<IListItem>();
                list.AddRange(GetRecentlyUsedItemsAsync());
                list.AddRange(await GetCommonInRegionAsync().ToListAsync());
                // Loading rows are removed by type before the default rows are added.
                await Items.BatchUpdate()
                    .RemoveAll(ListPosition<IListItem>.Where(i => i is LoadingIndicatorListItem))
                    .Add(list)
                    .ApplyAsync(AliveToken);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
                ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// The location may be null when none is available; the projection is lazy, so each row's
        /// IsSelected is read from SelectedItems when the batch update enumerates the page.
        /// </summary>
        private async Task<(IEnumerable<IListItem>, string)> LoadSearchPage(string searchTerm, string paginationToken)
        {
            Coordinate location = await GetCurrentLocation(AliveToken);
            var (speciesResult, token) = await _fishSpeciesDataLoader.Search(
                searchTerm,
                true,
                true,
                true,
                true,
                location,
                false,
                bodyOfWaterId: null,
                PAGE_SIZE,
                paginationToken,
                AliveToken);

            var items = speciesResult
                .Select(f => CreateSelectableFishSpeciesListItem(f.Id, (string)f.Name, f.Photo));
            return (items, token);
        }

        /// <summary>
        /// Short terms wait longer before a query: "ab" adds three seconds, "abc" adds none, and a
        /// blank or null term adds none because the lifted length comparison with null is false.
        /// </summary>
        private static TimeSpan? ProduceExtraDelay(SearchArgs args)
        {
            if (string.IsNullOrWhiteSpace(args?.SearchTerm) == false
                && args?.SearchTerm?.Length < 3)
            {
                return TimeSpan.FromSeconds(3);
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than throwing when the service gives no response or no coordinates.
        /// </summary>
        private async Task<Coordinate> GetCurrentLocation(CancellationToken cancellationToken)
        {
            Coordinate location = null;
            LocationResponse locationResponse =
                await _locationService.GetLocationAsync(LocationRequest.Any, cancellationToken);
            if (locationResponse?.Coordinates != null)
            {
                location = locationResponse.Coordinates;
            }

            return location;
        }

        /// <summary>
        /// The delete action captures the id, so removing a tag later unselects exactly that
        /// species.
        /// </summary>
        private TagListItem CreateTagListItem(string id, string name)
        {
            return new TagListItem
            {
                Id = id,
                Name = name,
                Selected = true,
                DeleteCommand = new FAMvxAsyncCommand(() => ItemRemoved(id))
            };
        }

        /// <summary>
        /// Yields a spinner only when more pages remain, otherwise nothing.
        /// </summary>
        private IEnumerable<IListItem> GetMoreLoadingIndicator(bool ended)
        {
            if (!ended)
            {
                yield return new LoadingIndicatorListItem();
            }
        }

        private IEnumerable<IListItem> GetTopInRegionLoadingIndicator()
        {
            if (_fishSpeciesCommonInRegionList == null)
            {
                yield return new LoadingIndicatorListItem();
            }
        }

        private HeaderListItem GetSearchHeader()
        {
            return new HeaderListItem
            {
                Name = (AttributedText) "Top Results"
            };
        }

        /// <summary>
        /// A lazy iterator over at most ten recent species; the header is yielded only when at
        /// least one exists, and the body runs when the caller enumerates it.
        /// </summary>
        private IEnumerable<IListItem> GetRecentlyUsedItemsAsync()
        {
            IList<RecentlyUsedEntity> fishSpeciesRecentlyUsedList =
                _recentlyUsedManager.Get(EntityType.FishSpecies, 10) ??
                new List<RecentlyUsedEntity>();

            if (fishSpeciesRecentlyUsedList.Any())
            {
                yield return new HeaderListItem
                {
                    Name = (AttributedText) Resources.Strings.RecentlyUsed
                };
            }

            var items = fishSpeciesRecentlyUsedList.Select(f =>
                CreateSelectableFishSpeciesListItem(f.Id, f.Title, f.Photo));

            foreach (var item in items)
            {
                yield return item;
            }
        }

        /// <summary>
        /// The first call fetches and caches the regional list; an empty list yields nothing at
        /// all, not even the header.
        /// </summary>
        private async IAsyncEnumerable<IListItem> GetCommonInRegionAsync()
        {
            Coordinate location = await GetCurrentLocation(AliveToken);
            if (_fishSpeciesCommonInRegionList == null)
            {
                _fishSpeciesCommonInRegionList =
                    await _fishSpeciesDataLoader.GetMostCommonInRegion(
                        true, true, true, false, location, false, null,
                        AliveToken);
            }

            if (_fishSpeciesCommonInRegionList.Any())
            {
                yield return new HeaderListItem
                {
                    Name = (AttributedText) "Top Species In Region"
                };
            }
            else
            {
                yield break;
            }

            var items = _fishSpeciesCommonInRegionList.Select(f =>
                CreateSelectableFishSpeciesListItem(f.Id, (string)f.Name, f.Photo));
            foreach (var item in items)
            {
                item.ShowDetailsCommand =
                    new FAMvxAsyncCommand<IListItem>(ShowDetails);
                yield return item;
            }
        }

        /// <summary>
        /// Selection state is copied from SelectedItems at build time, so a row built after a tag
        /// exists starts selected.
        /// </summary>
        private SelectableFishSpeciesListItem CreateSelectableFishSpeciesListItem(string id, string name,
            Media photo)
        {
            return new SelectableFishSpeciesListItem
            {
                Id = id,
                Name = (AttributedText) name,
                Photo = photo,
                IsSelected = SelectedItems.Any(i => i.Id == id),
                IsSelectionEnabled = true,
                ShowDetailsCommand = new FAMvxAsyncCommand<IListItem>(ShowDetails)
            };
        }

        /// <summary>
        /// Paginates only while a search is active, a token exists, the last page is not reached,
        /// and the token captured on request still matches; for example ("t1", state "t1") is true
        /// and ("t1", state "t2") is false.
        /// </summary>
        private static bool CanPaginate(string paginationOnRequest, ListState state)
        {
            if (state.Args == null
                || state.PaginationToken == null
                || state.ExecutionEnded)
            {
                return false;
            }

            if (paginationOnRequest != state.PaginationToken)
            {
                return false;
            }

            return true;
        }

        private static bool HasEnded(string paginationToken)
        {
            return string.IsNullOrWhiteSpace(paginationToken);
        }

        private void ShowErrorMessage(Exception exception)
        {
            MessageViewModelComponent.Show(exception);
        }

        /// <summary>
        /// Only the parameters are saved, as JSON; the list and the tags are rebuilt on Initialize.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] =
                CoreServices.JsonService.SerializeObject(_parameters);
        }

        /// <summary>
        /// Restoring goes through Prepare, so a rebuilt view model has the same preselection as
        /// before.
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
        /// Shared by Search and Paginate: Args holds the active term, PaginationToken the next page
        /// to ask for, and ExecutionEnded whether the last page has arrived.
        /// </summary>
        public class ListState : ITurnState
        {
            public bool ExecutionEnded { get; set; }
            public bool ExecutionStarted { get; set; }
            public string PaginationToken { get; set; }
            public SearchArgs Args { get; set; }
        }

        public class Parameters
        {
            public IEnumerable<IdDescription<string>> SelectedFishSpecies { get; set; }
        }
    }
}
