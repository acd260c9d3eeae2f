/*
 * Runs paged brand searches for a search list view model, supplying the list items, the
 * end-of-data test and each page load to the generic search component it extends. PrepareAsync
 * clears the stored data and shows a results header with a placeholder. LoadData then fetches
 * pages by pagination token into the view model's data manager. When a search finishes without
 * cancellation, a report-missing command item is appended if no further page remains or nothing
 * was found.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Brands.Components
{
    public class BrandsSearchViewModelComponent : SearchViewModelComponent<BrandsSearchListViewModel, BrandSearchArgs>, IBrandsSearchViewModelComponent
    {
        private readonly IBrandsService _brandsService;

        protected override string MessageIcon => "empty_sponsor";

        public BrandsSearchViewModelComponent(ICoreServices coreServices, IThrottleService throttleService, IBrandsService brandsService)
        : base(coreServices, throttleService)
        {
            _brandsService = brandsService;
        }

        protected override IList<IFAItem> BuildListItems()
        {
            return _viewModel.BuildListItems();
        }

        protected override bool HasNoData()
        {
            return _viewModel.DataManager.HasNoData();
        }

        protected override bool HasReachedEnd()
        {
            // A null or empty token means the last response reported no further page.
            return string.IsNullOrEmpty(_paginationToken);
        }

        protected override async Task LoadData(CancellationToken cancellationToken)
        {
            // With no token this is the first page of a search, so results from an earlier search
            // are dropped before the new page is added.
            if (string.IsNullOrEmpty(_paginationToken))
            {
                _viewModel.DataManager.Clear();
            }

            var (searchResult, paginationToken) = await _brandsService.SearchAsync(_args.SearchTerm, _args.BrandType, _viewModel.EntityId, _viewModel.EntityType, _coreServices.Preferences.UserId, _paginationToken, PageSize, cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Stored only when the request was not cancelled, so a discarded page is not skipped and
            // a newer search does not continue from this one's token.
            _paginationToken = paginationToken;
            _viewModel.DataManager.AddPage(searchResult);            
        }

        protected override async Task PrepareAsync(CancellationToken cancellationToken)
        {
            _viewModel.DataManager.Clear();

            await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem> { new FAListHeaderItem { Title = string.Format(Strings.Common_ResultsFor, _args.SearchTerm) }, new FAListPlaceholderItem { } }, cancellationToken);
        }

        protected override async Task OnSearchFinishedAsync(CancellationToken cancellationToken)
        {
            await base.OnSearchFinishedAsync(cancellationToken);

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Appended both when results ran out and when nothing matched, so the user can report
            // a brand the search did not find.
            if (HasReachedEnd() || HasNoData())
            {
                await _viewModel.SearchItems.AddAsync(new FAListCommandItem { Title = Strings.Brands_ReportMissing, ActionCommand = _viewModel.ReportMissingCommand }, cancellationToken);
            }
        }
    }
}
