/*
 * Runs a list search for a view model in two ways: SearchNow searches at once, while SearchDelayed
 * hands arguments to a throttle service that later calls back into PrepareThrottle,
 * ContinuousShouldSkipEvent, SearchImpl and OnContinuousSuccess. Initialize must run first, since
 * it stores the view model and wires these callbacks into the throttle configuration. Derived
 * classes supply the fetching (LoadData), the item building (BuildListItems) and the list update
 * (NewItemsArrivedAsync), which SearchImpl calls in that order. The fields _args, _paginationToken
 * and _callback are shared between both paths.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;

namespace RenvaRex.Core.ViewModels.Components
{
    [Obsolete("See Debouncer. Usage example can be found on SuggestionsSearchViewModelComponent")]
    public abstract class SearchViewModelComponent<T, W, TItem> : BaseViewModelComponent, ISearchViewModelComponentBase<T, W>
        where T : class, IAliveViewModel
        where W : SearchArgs, new()
    {
        protected IThrottleService _throttleService;
        protected T _viewModel;
        protected W _args, _resultArgs;
        protected bool _isFirstPage = true;
        protected string _paginationToken;
        /// <summary>
        /// _recentCallback holds the callback from the latest SearchDelayed call, and
        /// PrepareThrottle copies it into _callback when a throttled search starts, so later
        /// SearchDelayed calls do not change the callback of a search already being prepared.
        /// </summary>
        private Func<CancellationToken, string, Task> _recentCallback, _callback;

        protected SearchViewModelComponent(ICoreServices coreServices, IThrottleService throttleService) : base(coreServices)
        {
            _coreServices = coreServices;
            _throttleService = throttleService;
        }

        /// <summary>
        /// Ties the messenger's master cancellation to the view model's AliveToken and registers
        /// this instance's methods with the throttle service; the configuration reads the virtual
        /// timing properties once, here.
        /// </summary>
        public virtual void Initialize(T viewModel)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _coreServices.Messenger.SetMasterCancellation(viewModel.AliveToken);

            ThrottleConfiguration config = new ThrottleConfiguration.Builder<W>()
                .SetTimeout(ContinuousSearchTimeout)
                .SetInterval(TimerInterval)
                .SetSkipTimeout(ContinuousSearchCharacterThresholdTimeout)
                .SetOnPrepare(PrepareThrottle)
                .SetOnError(ShowInlineErrorAsync)
                .SetOnExecute(SearchImpl)
                .SetOnSuccess(OnContinuousSuccess)
                .SetShouldSkip(ContinuousShouldSkipEvent)
                .Build();

            _throttleService.Setup(config);
        }

        /// <summary>
        /// Clears the search arguments, pagination and any pending throttled call, then lets the
        /// derived class show its empty state.
        /// </summary>
        public async Task ClearAsync(CancellationToken cancellationToken)
        {
            _args = default;
            _paginationToken = null;
            _throttleService.Clear();
            await HandleEmptySearchTermAsync(cancellationToken);
        }

        /// <summary>
        /// Runs a search straight away, bypassing the throttle: the state is reset through
        /// PrepareAsync and SearchImpl runs as a non-continuous search.
        /// </summary>
        public virtual async Task SearchNow(W args, CancellationToken cancellationToken)
        {
            if (_viewModel == null)
            {
                throw new InvalidOperationException("Initialize was not called.");
            }

            _args = args;
            _paginationToken = null;
            await PrepareAsync(cancellationToken);
            await SearchImpl(cancellationToken, false);
        }

        /// <summary>
        /// Only queues the arguments; the search runs later, when the throttle service dispatches
        /// it through the configured callbacks.
        /// </summary>
        public virtual void SearchDelayed(W args, Func<CancellationToken, string, Task> callback, CancellationToken cancellationToken)
        {
            if (_viewModel == null)
            {
                throw new InvalidOperationException("Initialize was not called.");
            }

            _recentCallback = callback;
            _throttleService.Invoke(args, cancellationToken);
        }

        protected virtual async Task PrepareThrottle(CancellationToken cancellationToken, W args, bool useThrottle)
        {
            // This is the first step of an incoming search callback. This method will fire right before
            // the timer elapses and the search is about to be dispatched.

            bool wasEmpty = string.IsNullOrWhiteSpace(_args?.SearchTerm);
            // The != here compares references, because SearchArgs overrides Equals but not the
            // operator, so a new args object with the same term still counts as changed.
            bool argsChanged = _args != args;
            _args = args;
            _callback = _recentCallback;
            _paginationToken = null;

            // If the previous term was empty and useThrottle is false, PrepareAsync runs twice:
            // once here and once in the branch below.
            if (wasEmpty)
            {
                // We have to reset everything when there were no previous search terms.
                await PrepareAsync(cancellationToken);
            }

            if (!useThrottle) // Search button case
            {
                await PrepareAsync(cancellationToken);
            }
            else if (argsChanged)
            {
                await BeforeContinuousAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Passes the term that was searched to the callback captured in PrepareThrottle; nothing
        /// runs if SearchDelayed was given a null callback.
        /// </summary>
        private async Task OnContinuousSuccess(CancellationToken cancellationToken, W args)
        {
            if (_callback != null)
            {
                await _callback.Invoke(cancellationToken, args.SearchTerm);
            }
        }

        /// <summary>
        /// With the default threshold of 3, "ab" (length 2) is skipped and "abc" goes through; null
        /// args or a null term count as length 0 and are skipped.
        /// </summary>
        private bool ContinuousShouldSkipEvent(W args)
        {
            // The search term is too short to perform a search.
            // Skip it and wait for a longer search term.
            return (args?.SearchTerm?.Length ?? 0) < ContinuousSearchCharacterThreshold;
        }

        /// <summary>
        /// Loads the next page with the current arguments, but only while no throttled search is
        /// pending and the token is not cancelled.
        /// </summary>
        public virtual async Task RequestMoreData(CancellationToken cancellationToken)
        {
            if (_throttleService.IsRunning || cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // This flag is cleared before the token check, so it stays false even when the call
            // then throws.
            _isFirstPage = false;

            // This class only ever clears the token; it is protected so derived classes can set it
            // after a load.
            if (string.IsNullOrEmpty(_paginationToken))
            {
                throw new InvalidOperationException("There is no pagination token");
            }

            await SearchImpl(cancellationToken, false);
        }

        /// <summary>
        /// Returns true only when a search went all the way through OnSearchFinishedAsync; an empty
        /// term, a cancellation or a TaskCanceledException gives false, and other exceptions
        /// propagate.
        /// </summary>
        private async Task<bool> SearchImpl(CancellationToken cancellationToken, bool continuousSearch)
        {
            try
            {
                // A term of only spaces is not empty here, although PrepareThrottle treats it as
                // empty.
                if (string.IsNullOrEmpty(_args.SearchTerm))
                {
                    await HandleEmptySearchTermAsync(cancellationToken);
                    return false;
                }

                await LoadData(cancellationToken);
                if (cancellationToken.IsCancellationRequested)
                {
                    return false; // Cancel the search and prevent setting results when cancelled.
                }

                List<TItem> newItems = new();

                // When we do not return this is a continuous search.
                // Depending on the retrieved results from the API method, we judge whether continuous search has yielded new results or not
                if (continuousSearch)
                {
                    // The list is passed in before the built items are added, so a continuous
                    // search can seed it with entries that then come first.
                    await PrepareForContinuousAsync(newItems);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return false; // Cancel the search and prevent setting results when cancelled.
                    }
                }

                newItems.AddRange(BuildListItems());

                // Records which arguments produced the results being shown.
                _resultArgs = _args;
                await NewItemsArrivedAsync(cancellationToken, continuousSearch, newItems);
                if (cancellationToken.IsCancellationRequested)
                {
                    return false; // Cancel the search and prevent setting results when cancelled.
                }

                await OnSearchFinishedAsync(cancellationToken);
                return true;
            }
            catch (TaskCanceledException)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the new results to the backing list.
        /// </summary>
        protected abstract Task NewItemsArrivedAsync(CancellationToken cancellationToken, bool continuousSearch, List<TItem> newItems);

        /// <summary>
        /// Performs any necessary preparations to reset the state.
        /// </summary>
        protected abstract Task PrepareAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Transforms the search results into list items.
        /// </summary>
        protected abstract IList<TItem> BuildListItems();

        /// <summary>
        /// Responsible for actually fetching search results from a service or otherwise.
        /// </summary>
        protected abstract Task LoadData(CancellationToken cancellationToken);

        protected virtual int PageSize => 50;

        protected virtual int TimerInterval => 400;

        protected virtual int ContinuousSearchTimeout => 1800;

        protected virtual int ContinuousSearchCharacterThreshold => 3;

        protected virtual int ContinuousSearchCharacterThresholdTimeout => 3000;

        protected virtual string MessageIcon => "icon_following_no_anglers";

        protected virtual Task OnSearchFinishedAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        protected virtual Task HandleEmptySearchTermAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        protected virtual Task ShowInlineErrorAsync(Exception ex) => Task.CompletedTask;

        protected virtual Task BeforeContinuousAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        protected virtual Task PrepareForContinuousAsync(IList<TItem> newList) => Task.CompletedTask;
    }

    /// <summary>
    /// Search arguments whose equality depends only on SearchTerm, using an ordinal string
    /// comparison.
    /// </summary>
    public class SearchArgs
    {
        public string SearchTerm { get; set; }

        public override bool Equals(object obj)
        {
            return (obj as SearchArgs)?.SearchTerm == SearchTerm;
        }

        public override int GetHashCode()
        {
            // A null term hashes to 0, which keeps two args with null terms equal in hash as well
            // as in Equals.
            return SearchTerm?.GetHashCode() ?? 0;
        }
    }
}
