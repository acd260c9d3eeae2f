/*
 * Drives a location search list that switches between a recent mode (recently used and nearby
 * entries) and a search mode (text search with an optional tag filter). The actual fetching is
 * delegated to search, recent and nearby components, which each receive this object in Initialize.
 * Every new query, tag pick or clear cancels the shared _cancellationTokenSource and replaces it
 * with one linked to the view link's AliveToken, so closing the view also cancels the work.
 * Selections are recorded with the recently-used manager and as marketing events, then raised
 * through OnItemSelected with a model that GetResult looks up by id. Initialize must run first,
 * because most members read _contentMapView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Favorites;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Groups.Utils;
using RenvaRex.Core.ViewModels.Searches.Components;
using RenvaRex.Core.ViewModels.Searches.Data;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Searches.ViewModelComponents
{
    public class LocationSearchListViewModelComponent : MvxNotifyPropertyChanged, IFAListViewModel, ILocationSearchListViewModelComponent
    {
        private readonly IFAListErrorHandlingViewModelComponent _faListErrorHandlingViewModelComponent;
        private readonly IMarketingTracker                      _marketingTracker;
        private readonly IMvxNavigationService                  _navigationServices;
        private readonly ISearchRecentlyUsedManager             _recentlyUsedManager;
        private readonly ISearchLocationsComponent              _mapSearchViewModelComponent;
        private readonly IRecentlyUsedLocationsComponent        _mapRecentlyUsedViewModelComponent;
        private readonly INearbyLocationsComponent              _nearbyViewModelComponent;
        private readonly ICoreServices                          _coreServices;
        /// <summary>
        /// Assigned only in Initialize. Until then it is null, and any member that reads its
        /// AliveToken or calls its methods would throw a NullReferenceException.
        /// </summary>
        private          ILocationSearchViewModelLink           _contentMapView;

        private RunningMode _runningMode;
        private bool        _hideCurrentLocation;
        private bool        _hideFavorites;
        private bool        _hideNearby;
        private bool        _hideRecent;

        private enum RunningMode
        {
            Recent,
            Search
        }

        /// <summary>
        /// The setter raises change notifications for SearchTitle, HideCurrentLocation and
        /// HideFavorites because their getters read the mode. It also sets HideTags, so tags are
        /// visible only in Search mode. HideNearby and HideRecent do not depend on the mode.
        /// </summary>
        private RunningMode RunningOn
        {
            get
            {
                return _runningMode;
            }
            set
            {
                _runningMode = value;
                RaisePropertyChanged(nameof(SearchTitle));
                RaisePropertyChanged(nameof(HideCurrentLocation));
                RaisePropertyChanged(nameof(HideFavorites));
                HideTags = value != RunningMode.Search;
            }
        }

        public bool HideCurrentLocation
        {
            // In Search mode this is forced to true. For example, with _hideCurrentLocation false
            // and the mode set to Search, the getter returns true.
            get => _hideCurrentLocation || _runningMode == RunningMode.Search;
            set => SetProperty(ref _hideCurrentLocation, value);
        }

        public bool HideFavorites
        {
            get => _hideFavorites || _runningMode == RunningMode.Search;
            set => SetProperty(ref _hideFavorites, value);
        }

        public bool HideNearby
        {
            get => _hideNearby;
            set => SetProperty(ref _hideNearby, value);
        }

        public bool HideRecent
        {
            get => _hideRecent;
            set => SetProperty(ref _hideRecent, value);
        }

        public event AsyncEventHandler<LocationItemEventArgs> OnItemSelected;

        /// <summary>
        /// Holds the item picked on the favorites screen, so that GetResult can still resolve its
        /// id when none of the child components know it.
        /// </summary>
        private IReadonlyEntity     _favoriteSelection;
        protected     bool              _hideTags;
        /// <summary>
        /// When true, RequestMoreData does nothing.
        /// </summary>
        protected     bool              _reachedDataEnd;
        protected     string            _paginationToken;
        protected     string            _searchTerm;
        protected     string            _resultTerm;
        private       MvxSubscriptionToken _reviewMessageToken;

        /// <summary>
        /// Current cancellation source, replaced on each new query. The initial instance is not
        /// linked to any AliveToken.
        /// </summary>
        protected CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        protected FAObservableCollection<IFAItem>           _items;
        protected FAObservableCollection<TagListItem> _tags;

        public FAObservableCollection<TagListItem> Tags
        {
            get => _tags;
            set => SetProperty(ref _tags, value);
        }

        public bool HideTags
        {
            get => _hideTags;
            set => SetProperty(ref _hideTags, value);
        }


        public virtual FAObservableCollection<IFAItem> SearchItems { get => Items; }

        public virtual string SearchTitle
        {
            get
            {
                // Examples: Search mode with _resultTerm "lake" gives RESULTS FOR "LAKE". Search
                // mode with a blank _resultTerm gives an empty title. Recent mode always gives
                // RECENT, whatever _resultTerm holds. ToUpper uses the current culture.
                return RunningOn switch
                {
                    RunningMode.Search when !string.IsNullOrWhiteSpace(_resultTerm) => "RESULTS FOR \"" + _resultTerm.ToUpper() + "\"",
                    RunningMode.Search => string.Empty,
                    _ => "RECENT"
                };
            }
        }

        public TagListItem SelectedTag      { get; set; }
        public IMvxAsyncCommand RequestMoreDataCommand          { get; }
        public IMvxAsyncCommand<IFAItem>      ItemSelectedCommand      { get; }
        public IMvxAsyncCommand<TagListItem>      TagSelectedCommand    { get; }
        public MvxAsyncCommand<FAListDataItem>    ShowDetailsCommand    { get; }
        public MvxAsyncCommand                    CurrentLocationCommand { get; }
        public MvxAsyncCommand                    ShowFavoritesCommand   { get; }

        public event AsyncEventHandler<EventArgs> OnCurrentLocationSelected;

        public bool ReachedDataEnd
        {
            get => _reachedDataEnd;
            set => SetProperty(ref _reachedDataEnd, value);
        }
        public virtual string SearchTerm
        {
            get => _searchTerm;
            set => SetProperty(ref _searchTerm, value);
        }

        public virtual string ResultTerm
        {
            get => _resultTerm;
            set
            {
                // SearchTitle is raised explicitly because its text is built from _resultTerm.
                SetProperty(ref _resultTerm, value);
                RaisePropertyChanged(nameof(SearchTitle));
            }
        }

        /// <summary>
        /// Before Initialize this yields default, which is a token that is never cancelled.
        /// </summary>
        public CancellationToken AliveToken         => _contentMapView?.AliveToken ?? default;
        public FAObservableCollection<IFAItem> Items { get; } = new ();

        public LocationSearchListViewModelComponent(ISearchRecentlyUsedManager recentlyUsedManger,
                                                    IMarketingTracker marketingTracker,
                                                    ISearchLocationsComponent mapSearchViewModelComponent,
                                                    IRecentlyUsedLocationsComponent mapRecentlyUsedViewModelComponent,
                                                    INearbyLocationsComponent nearbyViewModelComponent,
                                                    IMvxNavigationService navigationServices,
                                                    IFAListErrorHandlingViewModelComponent faListErrorHandlingViewModelComponent,
                                                    ICoreServices coreServices)
        {
            _recentlyUsedManager             = recentlyUsedManger;
            _mapSearchViewModelComponent     = mapSearchViewModelComponent;
            _mapRecentlyUsedViewModelComponent = mapRecentlyUsedViewModelComponent;
            _nearbyViewModelComponent        = nearbyViewModelComponent;
            _faListErrorHandlingViewModelComponent = faListErrorHandlingViewModelComponent;
            _marketingTracker = marketingTracker;
            _navigationServices = navigationServices;
            _coreServices       = coreServices;

            // Each command wraps one of the private handlers below.
            ShowDetailsCommand   = new FAMvxAsyncCommand<FAListDataItem>(ShowDetails);
            CurrentLocationCommand = new FAMvxAsyncCommand(CurrentLocationSelectedAsync);
            ShowFavoritesCommand = new FAMvxAsyncCommand(ShowFavoritesAsync, goBack: true);

            ItemSelectedCommand = new FAMvxAsyncCommand<IFAItem>(ItemSelected);
            RequestMoreDataCommand = new FAMvxAsyncCommand(RequestMoreData);

            TagSelectedCommand = new FAMvxAsyncCommand<TagListItem>(TagSelected);
        }

        public Task Initialize(ILocationSearchViewModelLink contentMapView)
        {
            _contentMapView = contentMapView;
            _coreServices.Messenger.SetMasterCancellation(contentMapView.AliveToken);
            // In MvvmCross a subscription lasts only while its token is referenced, so the token
            // is kept in a field.
            _reviewMessageToken = _coreServices.Messenger.SubscribeOnMainThread<ReviewMessage>(OnReviewMessage);

            // The child components receive this object before the mode is set, so their Initialize
            // calls see the default mode value.
            _mapSearchViewModelComponent.Initialize(this);
            _faListErrorHandlingViewModelComponent.Initialize(this);
            _mapRecentlyUsedViewModelComponent.Initialize(this);
            _mapRecentlyUsedViewModelComponent.Initialize(this);
            _nearbyViewModelComponent.Initialize(this);

            // Setting the mode raises the title and visibility notifications and hides the tags.
            RunningOn = RunningMode.Recent;
            return Task.FromResult(0);
        }

        public async Task DidShowAsync()
        {
            // Loads content only in Recent mode when the list is empty: first the recent entries,
            // then the nearby ones, one after the other, both under the current token. A list that
            // already has content is left as it is.
            if (RunningOn == RunningMode.Recent && !(Items?.Count() > 0))
            {
                var token = _cancellationTokenSource.Token;
                await _mapRecentlyUsedViewModelComponent.BuildRecentlyUsedAsync(token);
                await _nearbyViewModelComponent.BuildNearbyAsync(token, true);
            }
        }

        private async Task ShowDetails(FAListDataItem item)
        {
            // Ids that GetResult cannot resolve are ignored. A resolved result is recorded as
            // recently used before the details are shown.
            var result = GetResult(item.Id);
            if (result != null)
            {
                _recentlyUsedManager.Add(SearchType.MapSearch, result);
                await _contentMapView.ShowDetails(result);
            }
        }

        public async Task QuerySearchAsync(string searchTerm, Func<CancellationToken, string, Task> callback, bool force = false)
        {
            var previousTokenSource = _cancellationTokenSource;

            try
            {
                // When the box is cleared while a term was set, that previous term is saved to the
                // recents.
                if (string.IsNullOrWhiteSpace(searchTerm) && !string.IsNullOrWhiteSpace(SearchTerm))
                {
                    _recentlyUsedManager.Add(SearchType.MapSearch, SearchTerm);
                }

                // The input is trimmed, and null becomes an empty string.
                var localSearchTerm = searchTerm?.Trim() ?? string.Empty;

                // A forced query saves the raw, untrimmed input. This happens before the equality
                // check, so it runs even when the term has not changed.
                if (force)
                {
                    _recentlyUsedManager.Add(SearchType.MapSearch, searchTerm);
                }

                // The trimmed input is compared with the stored term. For example, a stored "lake"
                // and an input of " lake " match, and the method returns without starting a new
                // query.
                if (_searchTerm == localSearchTerm)
                {
                    return;
                }

                // The new source is linked to AliveToken and published before any await, so that
                // later calls cancel this query through the field.
                var tokenSource = CancellationTokenSource.CreateLinkedTokenSource(_contentMapView.AliveToken);
                _cancellationTokenSource = tokenSource;

                if (string.IsNullOrWhiteSpace(localSearchTerm))
                {
                    // In the clearing branch the previous query is cancelled at once, before the
                    // list is reset.
                    previousTokenSource?.Cancel();

                    RunningOn = RunningMode.Recent;
                    // This writes the field directly, so no SearchTerm change notification is
                    // raised here.
                    _searchTerm = string.Empty;
                    ResultTerm = string.Empty;
                    await _mapSearchViewModelComponent.ClearAsync(tokenSource.Token);
                    await Items.SwitchToAsync(new List<IFAItem>(), tokenSource.Token);

                    // The token is cancelled if a later call has already replaced this source and
                    // cancelled it, or if the view has closed. In either case the recent and
                    // nearby lists are not rebuilt.
                    if (!tokenSource.Token.IsCancellationRequested)
                    {
                        await _mapRecentlyUsedViewModelComponent.BuildRecentlyUsedAsync(tokenSource.Token);
                        await _nearbyViewModelComponent.BuildNearbyAsync(tokenSource.Token, false);
                    }
                }
                else
                {
                    RunningOn = RunningMode.Search;
                    _searchTerm = searchTerm;
                    await SearchFlow(localSearchTerm, callback);
                    // SearchFlow only schedules the delayed search and returns, so the previous
                    // query is cancelled right after the new one is queued.
                    previousTokenSource?.Cancel();
                }
            }
            catch (Exception e)
            {
                // An error is reported only while the source that was current on entry is not
                // cancelled. Failures from a query that has been superseded, or from the clearing
                // branch once it has cancelled that source, are swallowed.
                if (!previousTokenSource.IsCancellationRequested)
                {
                    await _faListErrorHandlingViewModelComponent.HandleExceptionInline(e);
                }
            }
        }

        /// <summary>
        /// Builds the search arguments from the trimmed term and the selected tag, and lets the
        /// view link adjust them. It then hands them to SearchDelayed together with a callback and
        /// the current token. It returns a completed task at once, so the search and its callback
        /// run later.
        /// </summary>
        private Task SearchFlow(string searchTerm, Func<CancellationToken, string, Task> callback)
        {
            var args = new MapSearchArgs
            {
                SearchTerm  = searchTerm,
                SelectedTag = SelectedTag?.OriginalValue,
            };

            _contentMapView.ModifySearchArgs(args);
            _mapSearchViewModelComponent.SearchDelayed(
                args,
                async (token, s) =>
                {
                    // The event is tracked before the cancellation check, so it fires for
                    // cancelled searches too.
                    _marketingTracker.TrackEvent("mapsearch_action_search_text_input");

                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // Only a search that was not cancelled sets ResultTerm, which in turn updates
                    // the title.
                    ResultTerm = s;

                    if (callback != null)
                    {
                        await callback(token, s);
                    }
                },
                _cancellationTokenSource.Token);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Saves the current term to the recents, cancels the running work and starts a fresh
        /// linked source. It then returns to Recent mode with no tags and an empty list. The search
        /// component is cleared last, under the new token.
        /// </summary>
        public async Task ClearSearchAsync()
        {
            _recentlyUsedManager.Add(SearchType.MapSearch, SearchTerm);

            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_contentMapView.AliveToken);

            RunningOn    = RunningMode.Recent;
            Tags         = null;
            SelectedTag  = null;
            await Items.SwitchToAsync(new List<IFAItem>(), _cancellationTokenSource.Token);
            SearchTerm   = string.Empty;
            ResultTerm   = string.Empty;

            await _mapSearchViewModelComponent.ClearAsync(_cancellationTokenSource.Token);
        }

        private async Task TagSelected(TagListItem tag)
        {
            try
            {
                // Picking the tag that is already selected does nothing.
                if (tag == SelectedTag)
                {
                    return;
                }

                if (SelectedTag != null)
                {
                    SelectedTag.Selected = false;
                }

                // Any search in flight is cancelled, so results from the old filter cannot arrive
                // after the new search has started.
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_contentMapView.AliveToken);

                _marketingTracker.TrackEvent("mapsearch_action_filter");

                SelectedTag          = tag;
                SelectedTag.Selected = true;

                var args = new MapSearchArgs
                {
                    SearchTerm  = SearchTerm,
                    SelectedTag = SelectedTag?.OriginalValue,
                };

                _contentMapView.ModifySearchArgs(args);

                // This blocks paging while the filtered search runs. Nothing in this class sets it
                // back to false.
                ReachedDataEnd = true;
                // The search runs at once with the current SearchTerm and the new tag, without the
                // delay that typed input goes through.
                await _mapSearchViewModelComponent.SearchNow(args, _cancellationTokenSource.Token);
            }
            catch (Exception e)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(e);
            }
        }

        /// <summary>
        /// Reruns a saved search term. The tag is cleared before the arguments are built, so
        /// SelectedTag is always null here. ResultTerm is set only after the search has finished.
        /// </summary>
        private async Task SearchNow(string searchTerm)
        {
            RunningOn   = RunningMode.Search;
            Tags        = null;
            SelectedTag = null;

            var args = new MapSearchArgs
            {
                SearchTerm  = searchTerm,
                SelectedTag = SelectedTag?.OriginalValue,
            };

            _contentMapView.ModifySearchArgs(args);

            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_contentMapView.AliveToken);

            await _mapSearchViewModelComponent.SearchNow(args, _cancellationTokenSource.Token);
            ResultTerm = searchTerm;
        }

        protected async Task RequestMoreData()
        {
            try
            {
                // Paging is allowed only in Search mode and only until the end of the data is
                // reached.
                if (ReachedDataEnd || RunningOn == RunningMode.Recent)
                {
                    return;
                }

                await _mapSearchViewModelComponent.RequestMoreData(_cancellationTokenSource.Token);
            }
            catch (NoNetworkConnectionException e)
            {
                _coreServices.UserInteraction.LowPriorityAlert(Strings.Common_NoNetwork);
                _coreServices.Log.Exception(e);
            }
            catch (Exception e)
            {
                _faListErrorHandlingViewModelComponent.HandleException(e);
            }
        }

        /// <summary>
        /// Looks up an id in a fixed order: recent entries, then the current search results, then
        /// nearby entries, and finally the last favorite pick. An id held by both the recent and
        /// search components resolves to the recent entry. An id found nowhere returns null.
        /// </summary>
        public IReadonlyEntity GetResult(string id)
        {
            var result = (IReadonlyEntity)_mapRecentlyUsedViewModelComponent.GetResult(id)
                      ?? _mapSearchViewModelComponent.SearchResult?.FirstOrDefault(g => g.Id == id)
                      ?? _nearbyViewModelComponent.GetResult(id);

            if (result == null)
            {
                if (_favoriteSelection?.Id != id)
                {
                    return null;
                }

                result = _favoriteSelection;
            }

            return result;
        }

        private async Task ItemSelected(IFAItem item)
        {
            try
            {
                // Items that are not data items skip the bookkeeping below but still raise
                // OnItemSelected.
                if (item is FAListDataItem dataItem)
                {
                    var savedItem = _mapRecentlyUsedViewModelComponent.GetRecent(dataItem.Id);
                    if (savedItem != null)
                    {
                        // Choosing a saved search term reruns that search. It returns before
                        // OnItemSelected is raised, so listeners only see location picks.
                        if ((savedItem.Type == RecentType.SearchTerm))
                        {
                            SearchTerm     = savedItem.SearchTerm;
                            ReachedDataEnd = true;
                            await SearchNow(savedItem.SearchTerm);
                            _recentlyUsedManager.Add(SearchType.MapSearch, SearchTerm);

                            _marketingTracker.TrackEvent("mapsearch_action_search_recent_term");
                            return;
                        }

                        // A recent location that is picked again is recorded once more, together
                        // with its own marketing event.
                        _recentlyUsedManager.Add(SearchType.MapSearch, savedItem.Result);
                        _marketingTracker.TrackEvent("mapsearch_action_recent_selection");
                    }
                    else
                    {
                        // For a new pick, the typed term is saved first and then the chosen
                        // result, if it converts to a map search model.
                        if (!string.IsNullOrWhiteSpace(SearchTerm))
                        {
                            _recentlyUsedManager.Add(SearchType.MapSearch, SearchTerm);
                        }

                        var result = GetResult(dataItem.Id);

                        var search = result?.ToMapSearchModel();
                        if (search != null)
                        {
                            _recentlyUsedManager.Add(SearchType.MapSearch, search);
                        }

                        // The index is non-negative only when the item is among the search
                        // component's results. That position is tracked along with the active tag.
                        var selectedIndex = _mapSearchViewModelComponent.IndexOf(dataItem.Id);
                        if (selectedIndex >= 0)
                        {
                            TrackSelection(selectedIndex);
                        }
                    }
                }

                await TriggerItemSelected(item);
            }
            catch (Exception e)
            {
                await _faListErrorHandlingViewModelComponent.HandleExceptionInline(e);
            }
        }

        private async Task TriggerItemSelected(IFAItem item)
        {
            // With no subscribers, nothing is done and no lookup is made.
            if (OnItemSelected == null)
            {
                return;
            }

            // The model is null for items that are not data items and for ids that GetResult
            // cannot resolve.
            var model = item is FAListDataItem g
                ? GetResult(g.Id)
                : null;

            await OnItemSelected(this, new LocationItemEventArgs(item, model));
        }

        private async Task CurrentLocationSelectedAsync()
        {
            // Raised only when there are subscribers.
            if (OnCurrentLocationSelected != null)
            {
                await OnCurrentLocationSelected(this, EventArgs.Empty);
            }
        }

        private async Task ShowFavoritesAsync()
        {
            // Opens favorites in single-pick mode and waits for its result. A null result, or one
            // without favorite models, ends here.
            var p      = new FavoritesViewModel.Parameters(ListMode.SinglePick, true);
            var result = await _navigationServices.Navigate<FavoritesViewModel, FavoritesViewModel.Parameters, FavoritesViewModel.Result>(p);

            if (result?.FavoriteModels == null)
            {
                return;
            }

            // The first favorite model is stored so that GetResult can resolve it later.
            _favoriteSelection = result.FavoriteModels?.FirstOrDefault();
            // Raises the selection for the first returned item on a thread-pool task, without
            // awaiting it.
            TriggerItemSelectedDelayed(result.Items?.FirstOrDefault());
        }

        private void TriggerItemSelectedDelayed(IFAItem item)
        {
            // Task.Run runs the event handlers off the calling thread.
            Task.Run(() => TriggerItemSelected(item));
        }

        private void TrackSelection(int index)
        {
            string eventString = string.Empty;

            // Maps the selected tag's name, compared case-insensitively, to an event name. For
            // example, "Gauges" becomes GAUGES and maps to mapsearch_selection_gauges. No tag, or
            // a name not in the list, maps to mapsearch_selection_all.
            switch (SelectedTag?.Name.ToUpperInvariant())
            {
                case "BODIES OF WATER":
                    eventString = "mapsearch_selection_bow";
                    break;
                case "GAUGES":
                    eventString = "mapsearch_selection_gauges";
                    break;
                case "BUOYS":
                    eventString = "mapsearch_selection_buoys";
                    break;
                case "PLACES":
                    eventString = "mapsearch_selection_places";
                    break;
                case "ACCESS POINTS":
                    eventString = "mapsearch_selection_access_points";
                    break;
                case "UNDERWATER STRUCTURES":
                    eventString = "mapsearch_selection_underwater_structures";
                    break;
                case "WAYPOINTS":
                    eventString = "mapsearch_selection_waypoints";
                    break;
                default:
                    eventString = "mapsearch_selection_all";
                    break;
            }

            // The event is sent with the item's position in the search results.
            _marketingTracker.TrackEvent(eventString, "position", index);
        }

        public void ClearTags()
        {
            // This writes the backing field rather than the Tags setter, so no Tags change
            // notification is raised, unlike in ClearSearchAsync.
            _tags       = null;
            SelectedTag = null;
        }

        /// <summary>
        /// Delivered on the main thread because of SubscribeOnMainThread. The message is passed to
        /// the search and nearby components inside ProtectedExecuter, and the recent component is
        /// not notified.
        /// </summary>
        private void OnReviewMessage(ReviewMessage message)
        {
            _coreServices.ProtectedExecuter.ExecuteProtected(() =>
            {
                _mapSearchViewModelComponent?.OnReviewMessage(message);
                _nearbyViewModelComponent?.OnReviewMessage(message);
            });
        }
    }
}
