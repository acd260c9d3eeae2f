/*
 * Runs paged fish species searches and turns each page into list items. LoadData calls the data
 * loader with the search term and the view model's filters, keeps the page just loaded in
 * _fishSpeciesListLastPage, appends it to _fishSpeciesList and stores the next pagination token.
 * BuildListItems then converts only that last page, while HasReachedEnd and HasNoData read the
 * token and the accumulated list. When a search ends with no pages left and nothing found, a
 * command item for reporting a missing species is added, and GetModelById looks models up across
 * all accumulated pages.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FishSpecies.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FishSpecies.Components
{
    public class FishSpeciesSearchViewModelComponent : SearchViewModelComponent<FishSpeciesBaseListViewModel, SearchArgs>, IFishSpeciesSearchViewModelComponent
    {
        /// <summary>
        /// All pages of the current search; reset when a request starts without a pagination token.
        /// </summary>
        IList<FishSpeciesSummaryModel> _fishSpeciesList;
        /// <summary>
        /// Only the most recent page, which BuildListItems converts so earlier pages are not built
        /// again.
        /// </summary>
        IList<FishSpeciesSummaryModel> _fishSpeciesListLastPage;
        IFishSpeciesDataLoader _fishSpeciesDataLoader;
        IListItemBuilder _listItemBuilder;

        protected override string MessageIcon => "catches_gray_icon";
        protected override int TimerInterval => 900;

        public FishSpeciesSearchViewModelComponent(ICoreServices coreServices,
            IThrottleService throttleService,
            IListItemBuilder listItemBuilder,
            IFishSpeciesDataLoader fishSpeciesDataLoader) : base(coreServices, throttleService)
        {
            _fishSpeciesDataLoader = fishSpeciesDataLoader;
            _listItemBuilder = listItemBuilder;
        }

        protected override IList<IFAItem> BuildListItems()
        {
            var result = new List<IFAItem>();
            FAListDataItem newItem = null;

            foreach (var fishSpecies in _fishSpeciesListLastPage)
            {
                // An item shows as followed when the view model's SelectedItems contains its Id; a
                // null SelectedItems means not followed.
                bool IsFollowing = _viewModel.SelectedItems?.Any(i => i.Id == fishSpecies.Id) ?? false;
                newItem = _listItemBuilder.BuildDataItem(fishSpecies, _viewModel.ListMode, true, IsFollowing,
                     _viewModel.FollowCommand,
                     _viewModel.ShowDetailCommand);
                result.Add(newItem);
            }

            // Similar species are offered only on the first page when the search returned exactly
            // one species that has at least one similar species; they follow a header naming the
            // search term. They are not added to _fishSpeciesList, so GetModelById does not find
            // them.
            if (_isFirstPage && _fishSpeciesListLastPage.Count == 1 && _fishSpeciesListLastPage[0].SimilarSpecies != null && _fishSpeciesListLastPage[0].SimilarSpecies.Count > 0)
            {
                result.Add(new FAListHeaderItem() { Title = string.Format(Strings.FishSpeciesList_SuggestedBased, _args.SearchTerm) });

                foreach (var fishSpecies in _fishSpeciesListLastPage[0].SimilarSpecies)
                {
                    bool IsFollowing = _viewModel.SelectedItems?.Any(i => i.Id == fishSpecies.Id) ?? false;
                    newItem = _listItemBuilder.BuildDataItem(fishSpecies, _viewModel.ListMode, true, IsFollowing,
                         _viewModel.FollowCommand,
                         _viewModel.ShowDetailCommand);
                    result.Add(newItem);
                }

            }

            return result;
        }

        protected override bool HasReachedEnd()
        {
            // A null or empty next token from the loader means the last page has been loaded.
            return string.IsNullOrEmpty(_paginationToken);
        }

        protected override async Task LoadData(CancellationToken cancellationToken)
        {
            // No token means a new search, so the previous term's results are dropped before
            // loading.
            if (string.IsNullOrEmpty(_paginationToken))
            {
                _fishSpeciesList = null;
            }

            var (result, nextToken) = await _fishSpeciesDataLoader.Search(_args.SearchTerm,
                                                                         _viewModel.IncludeSaltWater,
                                                                         _viewModel.IncludeFreshWater,
                                                                         _viewModel.IncludeBrackishWater,
                                                                         _viewModel.OnlyGamefish,
                                                                         _viewModel.Location,
                                                                         !_viewModel.IsPicker,
                                                                         _viewModel.BodyOfWaterId,
                                                                         PageSize,
                                                                         _paginationToken,
                                                                         cancellationToken);

            // On cancellation the token and last page keep their values from before the call; only
            // the reset above may already have happened.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _fishSpeciesListLastPage = result;

            // Store results
            _paginationToken = nextToken;

            // Example: a first page of 20 items with next token "abc" becomes the whole list and
            // HasReachedEnd is false; the call with "abc" appends the next page, and an empty next
            // token then ends paging. An empty first page leaves the list empty, which HasNoData
            // reports.
            if (_fishSpeciesList?.Any() == true)
            {
                _fishSpeciesList.AddRange(result);
            }
            else
            {
                _fishSpeciesList = result;
            }
        }

        protected override bool HasNoData()
        {
            // True when nothing has been loaded or every loaded page was empty.
            return _fishSpeciesList?.Any() != true;
        }

        protected override async Task PrepareAsync(CancellationToken cancellationToken)
        {
            // Shows a single placeholder while the first request runs.
            await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>()
            {
                new FAListPlaceholderItem()
            }, cancellationToken);
        }

        protected override async Task PrepareForContinuousAsync(IList<IFAItem> newList)
        {
            // The results header goes after whatever the base method puts in the list.
            await base.PrepareForContinuousAsync(newList);
            newList.Add(new FAListHeaderItem()
            {
                Title = string.Format(Strings.Common_ResultsFor, _args.SearchTerm)
            });
        }

        protected override async Task OnSearchFinishedAsync(CancellationToken cancellationToken)
        {
            await base.OnSearchFinishedAsync(cancellationToken);
            // A cancellation during the base work skips the report item.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // When paging is over and nothing matched, the report command item is added to Items,
            // not SearchItems.
            if (HasReachedEnd() && HasNoData())
            {
                await _viewModel.Items.AddAsync(new FAListCommandItem()
                {
                    Title = RenvaRex.Core.Resources.Strings.ReportAMissingSpecies,
                    ActionCommand = _viewModel.ReportMissingCommand
                }, cancellationToken);
            }
        }

        public FishSpeciesSummaryModel GetModelById(string id)
        {
            // Returns null when nothing is loaded or the Id is in no loaded page.
            return _fishSpeciesList?.FirstOrDefault(m => m.Id == id);
        }
    }

}
