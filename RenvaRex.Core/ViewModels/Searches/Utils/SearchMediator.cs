/*
 * Coordinates a search box with a searchable view model: it takes typed text, decides whether a
 * search should run, and tracks the search, favorites, recents and paging state that the view
 * binds to. SearchCommand sends the text to SearchAsync, which trims it and then either restores
 * the default view for blank input or passes a new term to SearchFlow. SearchFlow swaps in a fresh
 * cancellation source linked to SearchableViewModel.AliveToken and hands the term to the
 * subclass's SearchDelayed, with OnSearchPerformed as the callback. OnSearchPerformed records
 * whether results arrived and remembers a term that produced none, so later terms containing it
 * can be skipped. SearchableViewModel must be set before any command or flow runs, since every
 * token and flow reads it.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Searches.Utils
{
    public abstract class SearchMediator<TSearchItem> : MvxNotifyPropertyChanged, ISearchMediator<TSearchItem>, ISearchableViewModel<TSearchItem> where TSearchItem : class
    {
        #region Constants

        /// <summary>
        /// Break characters looked for after a term that gave no results. If one appears there, the
        /// longer term is searched anyway.
        /// </summary>
        protected static readonly char[] SeparatorCharacters =  {
            ' ', ',', ';', '&', '-', '.', '+', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '\'', '~', '*', '?', ':', '\\', '/', '\t', '°', '`', '"', '\''
        };

        #endregion

        #region Fields

        protected readonly IProtectedExecuter _protectedExecuter;
        protected readonly IMvxNavigationService _navigationService;
        protected readonly ILog _logService;
        protected readonly ISearchRecentlyUsedManager _recentlyUsedManager;

        protected bool _hasSearchResults;
        protected string _searchTerm;
        /// <summary>
        /// A term whose search returned nothing. Terms containing it are skipped by
        /// CanDoSearchDelayed, and it is reset to null only when SearchAsync receives blank text.
        /// </summary>
        protected string _lastMinimalSearchTermWithNoResults;
        /// <summary>
        /// The term most recently passed to SearchFlow. It lets SearchAsync ignore repeated input,
        /// lets OnSearchPerformed drop stale callbacks, and gives ReloadAsync the term to re-run.
        /// </summary>
        protected string _lastSearchTerm;
        protected bool _isSearchMode;
        protected bool _showFavorites;
        protected bool _reachedDataEnd;

        private ISearchableViewModelForMediator _searchableViewModel;
        /// <summary>
        /// Cancellation source for the current search or load. Every assignment links it to
        /// SearchableViewModel.AliveToken, so shutting down the view model also cancels it.
        /// </summary>
        protected CancellationTokenSource _cancellationTokenSource;
        protected IMessageViewModelComponent _messageViewModelComponent;

        #endregion

        #region Properties

        public abstract bool ShouldShowRecents { get; }

        protected ISearchableViewModelForMediator SearchableViewModel
        {
            get => _searchableViewModel;
            set
            {
                _searchableViewModel = value;
                // Creates the first linked source, which RequestMoreData and HandleException need
                // before any search has run.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(SearchableViewModel.AliveToken);
            }
        }

        public CancellationToken AliveToken => SearchableViewModel.AliveToken;
        
        public FAObservableCollection<TSearchItem> SearchItems { get; } = new FAObservableCollection<TSearchItem>();

        #endregion

        #region Constructor

        public SearchMediator(IProtectedExecuter protectedExecuter, IMvxNavigationService navigationService, ILog logService,
            ISearchRecentlyUsedManager recentlyUsedManager)
        {
            _protectedExecuter = protectedExecuter;
            _navigationService = navigationService;
            _logService = logService;

            _recentlyUsedManager = recentlyUsedManager;


            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync, null, true);
            // Only enters search mode; any search itself arrives through SearchCommand.
            SearchClikedCommand = new FAMvxCommand(() => { IsSearchMode = true; });
            CancelSearchCommand = new FAMvxCommand(OnCancelSearch);
            RequestMoreDataCommand = new FAMvxAsyncCommand(() => RequestMoreData(), null, true);

            SearchItemSelectedCommand = new FAMvxAsyncCommand<TSearchItem>(SearchItemSelected);

            ReloadCommand = new FAMvxAsyncCommand(ReloadAsync);

            ShowFavoritesCommand = new FAMvxAsyncCommand(ShowFavoritesAsync);
        }

        #endregion

        #region Public Properties

        public string SearchTerm
        {
            get => _searchTerm;
            set => SetProperty(ref _searchTerm, value);
        }

        public bool HasSearchResults
        {
            get => _hasSearchResults;
            set => SetProperty(ref _hasSearchResults, value);
        }

        public bool IsSearchMode
        {
            get => _isSearchMode;
            set
            {
                // True whenever the value differs. On a set to true, this means a switch from
                // false.
                bool changedToTrue = value != _isSearchMode;

                SetProperty(ref _isSearchMode, value);

                if (value)
                {
                    _messageViewModelComponent.ShowMessage = ShowMessageOnSearchModeChange();
                    // Recents appear only on entering search mode with an empty term.
                    // ReachedDataEnd is set to true so that RequestMoreData does not page while
                    // recents are shown.
                    if (changedToTrue && ShouldShowRecents && string.IsNullOrEmpty(SearchTerm))
                    {
                        ReachedDataEnd = true;
                        ShowFavorites = true;
                        // Fire-and-forget keeps the setter synchronous, so failures inside
                        // BuildRecentlyUsedAsync are not seen here.
                        BuildRecentlyUsedAsync().FireAndForget();
                    }
                }
                else
                {
                    ShowFavorites = false;
                }
            }
        }

        public bool ReachedDataEnd
        {
            get => _reachedDataEnd;
            set => SetProperty(ref _reachedDataEnd, value);
        }

        public bool ShowFavorites
        {
            get => _showFavorites;
            set => SetProperty(ref _showFavorites, value);
        }

        public Action OnAfterSearchCancelled { get; set; }

        public IMvxCommand<string> SearchCommand { get; }
        public IMvxCommand SearchClikedCommand { get; }
        public IMvxCommand CancelSearchCommand { get; }
        public IMvxAsyncCommand RequestMoreDataCommand { get; }
        public IMvxCommand ShowFavoritesCommand { get; }
        public IMvxCommand<TSearchItem> SearchItemSelectedCommand { get; }
        public IMvxAsyncCommand ReloadCommand { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Picks the default or search flow from SearchTerm. Any exception goes to HandleException,
        /// which also empties the lists.
        /// </summary>
        public async Task LoadDataAsync()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(SearchTerm))
                    await DefaultFlowAsync();
                else
                    await SearchFlow(SearchTerm);
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
        }

        /// <summary>
        /// The subclass runs the search for searchTerm. SearchFlow passes OnSearchPerformed as the
        /// callback, along with the token of the source it has just created.
        /// </summary>
        protected abstract void SearchDelayed(string searchTerm, Func<CancellationToken, string, Task> onSearchPerformed, CancellationToken cancellationToken);
        /// <summary>
        /// Read by OnSearchPerformed to set HasSearchResults and to decide whether to remember the
        /// term.
        /// </summary>
        protected abstract bool HasSearchResultsOnSearchPerformed();

        #endregion

        #region Private methods
        
        protected virtual async Task RequestMoreData()
        {
            // Paging is ignored once the data end is reached or outside search mode.
            if(ReachedDataEnd || !IsSearchMode)
                return;

            // Uses the current search's token, so starting a new search cancels a pending page
            // load.
            await RequestMoreData(_cancellationTokenSource.Token);
        }

        protected virtual Task RequestMoreData(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        protected virtual async Task HandleException(Exception ex)
        {
            _logService.Exception(ex);

            // Clears the view model's items and the local SearchItems before the error is shown.
            await SearchableViewModel.ClearItems(_cancellationTokenSource.Token);
            await SearchItems.ClearAsync(_cancellationTokenSource.Token);

            _messageViewModelComponent.Show(ex);
        }

        /// <summary>
        /// Example: after "abc" has been searched, " abc " trims to the same term and does nothing.
        /// Errors here are logged and shown, but unlike HandleException the items are not cleared.
        /// </summary>
        protected async Task SearchAsync(string searchText)
        {
            try
            {
                ShowFavorites = false;
                searchText = searchText.Trim();
                if (string.IsNullOrWhiteSpace(searchText))
                {
                    await RestoreDefaultFlow();
                    _lastMinimalSearchTermWithNoResults = null;
                    _lastSearchTerm = null;
                }
                else if (_lastSearchTerm != searchText)
                    await SearchFlow(searchText);
            }
            catch (Exception ex)
            {
                _logService.Exception(ex);
                _messageViewModelComponent.Show(ex);
            }
        }

        protected virtual async Task RestoreDefaultFlow()
        {
            SearchTerm = string.Empty;
            ReachedDataEnd = true;
            HasSearchResults = false;

            // The old source is cancelled before a new one is created, so any in-flight search
            // callback sees cancellation.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(SearchableViewModel.AliveToken);
            // Empties the result list, then builds recents. Favorites are shown only after both
            // finish.
            await SearchItems?.SwitchToAsync(new List<TSearchItem>(), _cancellationTokenSource.Token);
            await BuildRecentlyUsedAsync();

            ShowFavorites = true;
        }

        /// <summary>
        /// Returns at once; any real work continues inside SearchDelayed.
        /// </summary>
        protected Task SearchFlow(string searchTerm)
        {
            IsSearchMode = true;
            ShowFavorites = false;

            CancellationTokenSource oldCancellationTokenSource = _cancellationTokenSource;
            _lastSearchTerm = searchTerm;
            // The new source exists before SearchDelayed is called and the old one is cancelled
            // after, so the previous search's OnSearchPerformed is dropped by either its token or
            // the term check.
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(SearchableViewModel.AliveToken);

            if (CanDoSearchDelayed(searchTerm))
            {
                SearchDelayed(searchTerm, OnSearchPerformed, _cancellationTokenSource.Token);
            }
            else
            {
                UpdateEmptyMessageWithNewSearchTerm(searchTerm);
                // Sets the backing field directly, so no property-change notification is raised
                // for a skipped search.
                _searchTerm = searchTerm;
            }

            oldCancellationTokenSource?.Cancel();

            return Task.CompletedTask;
        }

        private bool CanDoSearchDelayed(string searchTerm)
        {
            // Example: "ab" found nothing, so "abc" is skipped, while "ab c" and "xy" still
            // search. Order matters: SearchTermEndsWithASeparatorCharacter relies on the stored
            // term being contained in searchTerm.
            return _lastMinimalSearchTermWithNoResults == null
                || !LastMinimalSearchTermWithNoResultsIsTheStartOf(searchTerm)
                || (SearchTermMinimumLengthIsValid(searchTerm) && SearchTermEndsWithASeparatorCharacter(searchTerm));
        }

        private bool LastMinimalSearchTermWithNoResultsIsTheStartOf(string searchTerm)
        {
            // Matches anywhere, not only at the start. For example, with "ab" stored, "xab" also
            // matches.
            return searchTerm.IndexOf(_lastMinimalSearchTermWithNoResults, StringComparison.InvariantCulture) >= 0;
        }

        private bool SearchTermMinimumLengthIsValid(string searchTerm)
        {
            // A null term gives false, because a null compared with 2 is never greater or equal.
            return searchTerm?.Length >= 2;
        }

        private bool SearchTermEndsWithASeparatorCharacter(string searchTerm)
        {
            // Checks the characters after the stored term; for "ab c" that includes ' '. Input from
            // SearchAsync is trimmed, so a trailing space never ends it.
            int end = searchTerm.IndexOf(_lastMinimalSearchTermWithNoResults, StringComparison.InvariantCulture) + _lastMinimalSearchTermWithNoResults.Length;
            // When the stored term ends the string, end equals its length and nothing is found.
            // For example, "ab" in "abc" checks only "c".
            return searchTerm.IndexOfAny(SeparatorCharacters, end) >= 0;
        }

        protected virtual void UpdateEmptyMessageWithNewSearchTerm(string searchTerm)
        {
            // Finds the message item among the results and updates its title on the main thread.
            // If there is no such item, nothing changes.
            FAListMessageItem searchMessage = SearchItems.FirstOrDefault(c => c is FAListMessageItem) as FAListMessageItem;
            InvokeOnMainThread(() => searchMessage?.UpdateTitle(string.Format(Strings.LooksLikeXDidNotYieldAnyResults, searchTerm)));
        }

        protected virtual Task OnSearchPerformed(CancellationToken cancellationToken, string searchTerm)
        {
            // Drops callbacks from cancelled or superseded searches, so only the latest term
            // updates state.
            if (cancellationToken.IsCancellationRequested || _lastSearchTerm != searchTerm)
                return Task.CompletedTask;

            _searchTerm = searchTerm;

            HasSearchResults = HasSearchResultsOnSearchPerformed();
            // The stored term changes only for an empty result that does not contain it, so it
            // stays the shortest root. Example: "ab" empty stores "ab"; "abc" empty keeps "ab";
            // "xy" empty replaces it with "xy".
            if (!HasSearchResults && (_lastMinimalSearchTermWithNoResults == null || searchTerm.IndexOf(_lastMinimalSearchTermWithNoResults, StringComparison.InvariantCulture) < 0))
                _lastMinimalSearchTermWithNoResults = searchTerm;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses _lastSearchTerm rather than SearchTerm. Because it calls SearchFlow directly,
        /// SearchAsync's repeat check does not stop it.
        /// </summary>
        private async Task ReloadAsync()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_lastSearchTerm))
                    await DefaultFlowAsync();
                else
                    await SearchFlow(_lastSearchTerm);
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
        }

        protected virtual void OnCancelSearch()
        {
            // The IsSearchMode setter also hides favorites before the callback runs.
            IsSearchMode = false;
            OnAfterSearchCancelled?.Invoke();
        }

        /// <summary>
        /// Hooks with no-op defaults for subclasses to override. This one supplies the message
        /// visibility set on entering search mode.
        /// </summary>
        protected virtual bool ShowMessageOnSearchModeChange()
        {
            return false;
        }

        protected virtual Task BuildRecentlyUsedAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task SearchItemSelected(TSearchItem item)
        {
            return Task.CompletedTask;
        }

        protected virtual Task ShowFavoritesAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Resets the local state before handing control to the view model. Setting ReachedDataEnd
        /// to true stops paging.
        /// </summary>
        private async Task DefaultFlowAsync()
        {
            SearchTerm = string.Empty;
            IsSearchMode = false;
            ShowFavorites = false;
            ReachedDataEnd = true;
            await SearchableViewModel.DefaultFlowAsync();
        }

        #endregion

        #region IDisposable
        public virtual void Dispose()
        {
            // Cancels only the current search source; the view model's AliveToken is left alone.
            _cancellationTokenSource?.Cancel();
        }
        #endregion
    }
}
