/*
 * The constructor subscribes to events from the landing and list components. A picked recent term
 * runs a search at once, a picked item closes the screen with a Result, and a details request
 * navigates while the screen stays open. Typed text goes through SearchCommand with delayed
 * execution, while tag and term picks search immediately. Each search returns a session object
 * kept in _searchSession. It is disposed when a newer search replaces it, when the text becomes
 * blank, and when the view finishes. The chosen tag carries over to later searches until it is
 * cleared or the text is emptied.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Services.Timers.Debouncer;
using RenvaRex.Core.ViewModels.GlobalSearch.Components;
using RenvaRex.Core.ViewModels.GlobalSearch.Data;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.GlobalSearch
{
    /// <summary>
    /// The global search screen: without a search text it shows the landing (recent searches and
    /// shortcuts), with one the results for it, searched a moment after typing stops. Picking a
    /// result (or a shortcut's place) closes the screen with it; a result's details open in place.
    /// </summary>
    public class GlobalSearchViewModel : BaseViewModel, IMvxViewModel<GlobalSearchViewModel.Parameters, GlobalSearchViewModel.Result>
    {
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly ILocationService _locationService;

        private Parameters _parameters;
        private string _searchTerm;
        private string _tag;
        /// <summary>
        /// The session of the last search that completed without being cancelled.
        /// </summary>
        private IDisposable _searchSession;

        public GlobalSearchViewModel(
            ICoreServices coreServices,
            IGlobalSearchLandingViewModelComponent landingViewModelComponent,
            IGlobalSearchListViewModelComponent listViewModelComponent,
            IDetailsNavigationService detailsNavigationService,
            ILocationService locationService)
            : base(coreServices)
        {
            _locationService = locationService;
            LandingViewModelComponent = landingViewModelComponent;
            ListViewModelComponent = listViewModelComponent;
            _detailsNavigationService = detailsNavigationService;

            LandingViewModelComponent.OnTermSelected += OnTermSelected;
            LandingViewModelComponent.OnItemSelected += OnItemSelected;
            LandingViewModelComponent.OnShowDetailsSelected += OnShowDetailsSelected;
            ListViewModelComponent.OnItemSelected += OnItemSelected;
            ListViewModelComponent.OnShowDetailsSelected += OnShowDetailsSelected;

            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync);
            TagSelectedCommand = new FAMvxAsyncCommand<TagListItem>(TagSelectedAsync);
            // Paging only asks the list component for more results of the current search, inside
            // ExecuteProtected.
            RequestMoreDataCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => ListViewModelComponent.PaginateAsync()));

            ViewName = "Search";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Global Search";
        }

        public IGlobalSearchLandingViewModelComponent LandingViewModelComponent { get; }

        public IGlobalSearchListViewModelComponent ListViewModelComponent { get; }

        public string SearchTerm
        {
            get => _searchTerm;
            private set
            {
                SetProperty(ref _searchTerm, value);
                // IsSearching is derived only from SearchTerm, so its change is announced with
                // every set.
                RaisePropertyChanged(nameof(IsSearching));
            }
        }

        /// <summary>
        /// True while a search text is typed: the results show instead of the landing.
        /// </summary>
        public bool IsSearching => !string.IsNullOrWhiteSpace(SearchTerm);

        public IMvxAsyncCommand<string> SearchCommand { get; }

        public IMvxAsyncCommand<TagListItem> TagSelectedCommand { get; }

        public IMvxAsyncCommand RequestMoreDataCommand { get; }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <summary>
        /// The parameter may be null; the search reads its members with null-conditional access.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Only the landing loads at start; the results list loads only once a search runs.
            await ExecuteProtected(() => LandingViewModelComponent.LoadDataAsync(AliveToken));
        }

        /// <summary>
        /// Typed text is searched with delayed execution, so fast typing does not start a search
        /// per keystroke.
        /// </summary>
        public override Task SearchAsync(string searchText) => SearchAsync(searchText, ExecutionTime.Delayed);

        private Task SearchAsync(string searchText, ExecutionTime executionTime)
        {
            SearchTerm = searchText;
            // Blank or whitespace-only text, such as "  ", clears the tag and ends the session
            // without searching, which shows the landing again.
            if (!IsSearching)
            {
                _tag = null;
                _searchSession?.Dispose();
                _searchSession = null;
                return Task.CompletedTask;
            }

            return ExecuteProtected(async () =>
            {
                try
                {
                    // The term sent is trimmed, while SearchTerm keeps the text as typed. Without
                    // MyLocation in the parameters, the device's last known location is used.
                    var session = await ListViewModelComponent.Search(
                        new GlobalSearchArgs
                        {
                            SearchTerm = searchText.Trim(),
                            Tag = _tag,
                            MapRegion = _parameters?.MapRegion,
                            MyLocation = _parameters?.MyLocation ?? _locationService.GetLastKnownLocation(null),
                        },
                        executionTime,
                        AliveToken);

                    // The old session is disposed only after the new one is returned. A cancelled
                    // search therefore leaves the previous session in place.
                    _searchSession?.Dispose();
                    _searchSession = session;
                }
                catch (OperationCanceledException)
                {
                    // A newer search took over.
                }
            });
        }

        /// <summary>
        /// "ALL" clears the tag filter.
        /// </summary>
        private Task TagSelectedAsync(TagListItem tag)
        {
            // A null tag or one whose OriginalValue is exactly "ALL" removes the filter; any other
            // value becomes the tag.
            _tag = tag == null || tag.OriginalValue == "ALL" ? null : tag.OriginalValue;
            // Re-runs the current text at once with the new tag. If the text is blank, this only
            // clears the tag again.
            return SearchAsync(SearchTerm, ExecutionTime.Now);
        }

        /// <summary>
        /// A recent term becomes SearchTerm and is searched without delay.
        /// </summary>
        private Task OnTermSelected(object sender, GlobalSearchTermSelectedEventArgs e) =>
            SearchAsync(e.Term, ExecutionTime.Now);

        /// <summary>
        /// A null item is ignored; otherwise the screen closes with the item wrapped in a Result.
        /// </summary>
        private Task OnItemSelected(object sender, GlobalSearchItemSelectedEventArgs e) =>
            e.Item == null ? Task.CompletedTask : NavigationService.Close(this, new Result(e.Item));

        /// <summary>
        /// Details open on top of the search, which stays open with its state.
        /// </summary>
        private Task OnShowDetailsSelected(object sender, GlobalSearchItemSelectedEventArgs e) =>
            e.Item == null ? Task.CompletedTask : ExecuteProtected(() => _detailsNavigationService.ShowDetailsAsync(e.Item));

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // The session is disposed only when the view is finishing, not on other teardowns.
                _searchSession?.Dispose();
                _searchSession = null;

                if (CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
                {
                    // Unlike the location pickers, leaving without a pick cancels the caller's
                    // wait instead of completing it with null.
                    CloseCompletionSource.TrySetCanceled();
                }
            }

            base.ViewDestroy(viewFinishing);
        }

        public class Parameters
        {
            /// <summary>
            /// The map area the search is about, when opened from a map.
            /// </summary>
            public MapRegion MapRegion { get; set; }

            /// <summary>
            /// The device position, for distances and typed coordinates; without it, the device's
            /// last known position (as the landing's nearby places found it) is used.
            /// </summary>
            public Coordinate MyLocation { get; set; }
        }

        public class Result
        {
            public Result(IReadonlyEntity item)
            {
                // The item is stored as given; OnItemSelected only builds a Result for non-null
                // items.
                Item = item;
            }

            public IReadonlyEntity Item { get; }
        }
    }
}
