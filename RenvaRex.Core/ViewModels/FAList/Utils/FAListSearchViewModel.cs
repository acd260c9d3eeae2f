using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.FAList.Utils
{
    /// <summary>
    /// An FA list with a search box: SearchCommand runs <see cref="BaseViewModel.SearchAsync"/>,
    /// which each screen implements.
    /// </summary>
    public abstract class FAListSearchViewModel : FAListViewModel
    {
        protected FAListSearchViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent)
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync, null, true);
        }

        public IMvxAsyncCommand<string> SearchCommand { get; }
    }

    /// <summary>
    /// An FA list with a search box whose searches run through a search component with arguments
    /// TArgs. With no search term the list shows its default content (DefaultFlow: clear, then the
    /// common items of the region); with a term the search is handed, delayed, to the component.
    /// </summary>
    public abstract class FAListSearchViewModel<TArgs> : FAListViewModel
        where TArgs : SearchArgs, new()
    {
        protected readonly IListItemBuilder _listItemBuilder;
        private string _searchTerm;

        protected FAListSearchViewModel(
            ICoreServices coreServices,
            IListItemBuilder listItemBuilder,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent)
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _listItemBuilder = listItemBuilder;
            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync, null, true);
        }

        public IMvxAsyncCommand<string> SearchCommand { get; }

        /// <summary>
        /// The term of the current search; empty when the default content is shown.
        /// </summary>
        public string SearchTerm
        {
            get => _searchTerm;
            set => SetProperty(ref _searchTerm, value);
        }

        /// <summary>
        /// Shows the default content once the screen is set up.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await ExecuteProtected(DefaultFlow);
        }

        /// <summary>
        /// A new search cancels the running one. A blank term goes back to the default content.
        /// </summary>
        public override async Task SearchAsync(string searchText)
        {
            SearchTerm = searchText?.Trim();
            RestartOperations();

            if (string.IsNullOrEmpty(SearchTerm))
            {
                await ExecuteProtected(DefaultFlow);
                return;
            }

            var args = new TArgs { SearchTerm = SearchTerm };
            FillSearchArgs(args);
            SearchDelayed(args, OnSearchPerformed, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Loads the list again for the current term.
        /// </summary>
        protected Task ReloadDataAsync() => SearchAsync(SearchTerm);

        /// <summary>
        /// The content shown without a search term: the list is cleared, then filled with the
        /// region's common items.
        /// </summary>
        protected virtual async Task DefaultFlow()
        {
            var token = _cancellationTokenSource.Token;
            await ClearInDefaultFlowBeforeBuildingItems(token);
            await BuildCommonInRegion(token);
        }

        protected virtual Task ClearInDefaultFlowBeforeBuildingItems(CancellationToken cancellationToken) =>
            Items.ClearAsync(cancellationToken);

        /// <summary>
        /// Adds the common items of the user's region. Adds nothing by default.
        /// </summary>
        protected virtual Task BuildCommonInRegion(CancellationToken cancellationToken, int numberOfItems = 0) =>
            Task.CompletedTask;

        /// <summary>
        /// Adds the screen's own values to the search arguments.
        /// </summary>
        protected virtual void FillSearchArgs(TArgs args)
        {
        }

        /// <summary>
        /// Hands the search to the screen's search component, which calls onSearchPerformed when
        /// it is done.
        /// </summary>
        protected virtual void SearchDelayed(TArgs args, Func<CancellationToken, string, Task> onSearchPerformed, CancellationToken cancellationToken)
        {
        }

        /// <summary>
        /// Called by the search component after a search ran. Does nothing by default.
        /// </summary>
        protected virtual Task OnSearchPerformed(CancellationToken cancellationToken, string searchTerm) =>
            Task.CompletedTask;

        private void RestartOperations()
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
        }
    }
}
