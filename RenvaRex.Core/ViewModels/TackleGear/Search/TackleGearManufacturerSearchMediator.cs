/*
 * Runs the brand (manufacturer) search for tackle gear by plugging a search component into the
 * shared SearchMediator flow. Init must run before any search: it binds the searchable view model,
 * the search component and the message component, then hands this mediator to the component. Each
 * delayed search hides the message and builds TackleGearSearchArgs from the term. An optional
 * filter set through SetSearchDelayedArgsFilter can fill in more fields before the component runs
 * the search. When a picker search reaches the end of its data, a footer is appended that offers
 * to add a missing brand. Choosing that footer opens the add-brand screen and closes the picker
 * with the new brand as its result.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Utils;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.ViewModels.TackleGear.Search
{
    public class TackleGearManufacturerSearchMediator : SearchMediator<IFAItem>, ITackleGearManufacturerSearchMediator, IFAListViewModel
    {
        /// <summary>
        /// Recent searches are never offered for brand search.
        /// </summary>
        public override bool ShouldShowRecents => false;

        /// <summary>
        /// Always null; search rows and the footer live in SearchItems instead.
        /// </summary>
        public FAObservableCollection<IFAItem> Items => null;
        public IMvxAsyncCommand AddMissingBrandCommand { get; }
        /// <summary>
        /// Null when SearchableViewModel is another type; AddFooterIfNeeded then treats the screen
        /// as not a picker.
        /// </summary>
        private TackleGearManufacturerViewModel TackleGearManufacturerViewModel => SearchableViewModel as TackleGearManufacturerViewModel;
        /// <summary>
        /// Reading this before Init has set SearchableViewModel throws a NullReferenceException.
        /// </summary>
        public CancellationToken AliveToken => SearchableViewModel.AliveToken;

        /// <summary>
        /// Optional hook set by SetSearchDelayedArgsFilter; when it is null, searches carry only
        /// the term.
        /// </summary>
        private Action<TackleGearSearchArgs> _fillSearchDellayedArgs;
        private ITackleGearManufacturerSearchComponent _searchComponent;

        public TackleGearManufacturerSearchMediator(IProtectedExecuter protectedExecuter, IMvxNavigationService navigationService, ILog logService, ISearchRecentlyUsedManager recentlyUsedManager)
            : base(protectedExecuter, navigationService, logService, recentlyUsedManager)
        {
            AddMissingBrandCommand = new FAMvxAsyncCommand(AddMissingBrandAsync);
        }


        /// <summary>
        /// The component is initialized last, so it already sees the fields assigned above when it
        /// calls back into this mediator.
        /// </summary>
        public void Init(ISearchableViewModelForMediator viewModel,
            ITackleGearManufacturerSearchComponent searchComponent,
            IMessageViewModelComponent messageViewModelComponent)
        {
            SearchableViewModel = viewModel;
            _searchComponent = searchComponent;
            _messageViewModelComponent = messageViewModelComponent;
            _searchComponent.Initialize(this);
        }

        protected override Task RestoreDefaultFlow()
        {
            InvokeOnMainThread(() => _messageViewModelComponent.ShowMessage = false);
            return base.RestoreDefaultFlow();
        }

        /// <summary>
        /// The component receives the token of the mediator's current _cancellationTokenSource
        /// rather than the cancellationToken parameter.
        /// </summary>
        protected override void SearchDelayed(string searchTerm, Func<CancellationToken, string, Task> onSearchPerformed, CancellationToken cancellationToken)
        {
            InvokeOnMainThread(() => _messageViewModelComponent.ShowMessage = false);
            var a = new TackleGearSearchArgs() { SearchTerm = searchTerm };
            // Runs after SearchTerm is set, so the filter can read it and add further criteria.
            _fillSearchDellayedArgs?.Invoke(a);
            _searchComponent.SearchDelayed(a, onSearchPerformed, _cancellationTokenSource.Token);
        }

        protected override async Task OnSearchPerformed(CancellationToken cancellationToken, string searchTerm)
        {
            await base.OnSearchPerformed(cancellationToken, searchTerm);
            await AddFooterIfNeeded(cancellationToken);
        }

        private async Task AddFooterIfNeeded(CancellationToken cancellationToken)
        {
            // All four conditions must hold: picker mode, data end reached, search mode, and at
            // least one FAListDataItem. For example, a picker search with three brands at data end
            // gets the footer, while a search that returned no data rows does not.
            if ((TackleGearManufacturerViewModel?.IsPicker ?? false) && ReachedDataEnd && IsSearchMode && (SearchItems?.OfType<FAListDataItem>().Any() ?? false))
            {
                await SearchItems.AddAsync(new FAListFooterItem(Strings.CantFindTheBrandMessage, Strings.AddMissingBrand, AddMissingBrandCommand), cancellationToken);
            }
        }

        /// <summary>
        /// The term is not used; this only makes the message component visible.
        /// </summary>
        protected override void UpdateEmptyMessageWithNewSearchTerm(string searchTerm)
        {
            _messageViewModelComponent.ShowMessage = true;
        }

        /// <summary>
        /// Paging runs through the protected executer, so a failure in the component goes through
        /// the same handling as the other protected actions.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            return _protectedExecuter.ExecuteProtected(() =>
            {
                return _searchComponent.RequestMoreData(cancellationToken);
            });
        }

        /// <summary>
        /// Always true, whatever number of brands came back.
        /// </summary>
        protected override bool HasSearchResultsOnSearchPerformed()
        {
            return true;
        }

        public void SetSearchDelayedArgsFilter(Action<TackleGearSearchArgs> argsFilter)
        {
            _fillSearchDellayedArgs = argsFilter;
        }

        protected override bool ShowMessageOnSearchModeChange()
        {
            // Shows the message only when a term is entered and the component reports no
            // manufacturers; an empty term never shows it.
            return !string.IsNullOrEmpty(SearchTerm) && _searchComponent.HasNoManufacturers;
        }
        public void ShowEmptyMessage(string title, string body, string image = null,
            string actionText = null, Func<Task> action = null)
        {
            _messageViewModelComponent?.Show(title, body, image, actionText, action, AMVImageSize.Normal, ImageStyle.Circle);
        }
        public void ShowHandledException(Exception ex)
        {
            _messageViewModelComponent.Show(ex);
        }

        /// <summary>
        /// A null navigation result leaves the picker open. Otherwise any pending search is
        /// cancelled before the manufacturer screen is closed with the new brand wrapped in its
        /// Result.
        /// </summary>
        public async Task AddMissingBrandAsync()
        {
            await _protectedExecuter.ExecuteProtected(async () =>
            {
                var result = await _navigationService.Navigate<TackleGearAddMissingBrandViewModel, IdDescription<string>>();
                if (result != null)
                {
                    _cancellationTokenSource?.Cancel();
                    await _navigationService.Close(TackleGearManufacturerViewModel, new TackleGearManufacturerViewModel.Result(result));
                }
            });
        }
    }
}
