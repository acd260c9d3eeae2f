/*
 * Searches the entities a given user follows, page by page, and keeps every page of the current
 * search in one list. A new delayed search sets the first-page flag, so the next load starts an
 * empty list, and later loads append to it and advance the pagination token. Row building is
 * delegated to a facade that Initialize hands the follow and detail commands.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Anglers.Components
{
    public class FollowingEntitiesSearchViewModelComponent : SearchViewModelComponent<AnglerProfileFollowingEntitiesViewModel, FollowingSearchArgs>, IFollowingEntitiesSearchViewModelComponent
    {
        private IList<IFollowableEntity> _following;
        private readonly IFollowingListBuilderFacade _listBuilderFacade;
        private readonly IAnglersService _anglersService;

        public FollowingEntitiesSearchViewModelComponent(ICoreServices coreServices, IThrottleService throttleService, IFollowingListBuilderFacade listBuilderFacade, IAnglersService anglersService) : base(coreServices, throttleService)
        {
            _listBuilderFacade = listBuilderFacade;
            _anglersService = anglersService;
        }

        public override void Initialize(AnglerProfileFollowingEntitiesViewModel viewModel)
        {
            _listBuilderFacade.Initialize(viewModel.FollowCommand, viewModel.ShowDetailCommand);
            base.Initialize(viewModel);
        }

        protected async override Task PrepareAsync(CancellationToken cancellationToken)
        {
            // The list is always replaced by one placeholder row, even when it already holds
            // exactly that.
            await _viewModel.SearchItems.SwitchToAsync(new List<IFAItem>() { new FAListPlaceholderItem() }, cancellationToken);
        }

        protected async override Task PrepareForContinuousAsync(IList<IFAItem> newList)
        {
            await base.PrepareForContinuousAsync(newList);
            // The results header is placed after whatever the base adds to the new list.
            newList.Add(new FAListHeaderItem
            {
                Title = string.Format(Strings.Common_ResultsFor, _args.SearchTerm)
            });
        }

        protected override bool HasReachedEnd() => string.IsNullOrWhiteSpace(_paginationToken);

        /// <summary>
        /// A null list gives false, not true: only a loaded, empty result counts as no data.
        /// </summary>
        protected override bool HasNoData() => _following?.Any() == false;

        protected async override Task LoadData(CancellationToken cancellationToken)
        {
            if (_isFirstPage)
            {
                // A first page starts a fresh list, dropping results of the previous term.
                _following = new List<IFollowableEntity>();
            }

            (IList<IFollowableEntity> newResults, string newPaginationToken) = await _anglersService.GetUserFollowingAsync(_viewModel.EntityType, _args.UserId, _args.SearchTerm, "", PageSize, _paginationToken, cancellationToken);
            // A page of a cancelled search, such as one replaced by a newer term, neither moves the
            // token nor joins the newer search's results.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = newPaginationToken;
            _following.AddRange(newResults);
        }

        public override void SearchDelayed(FollowingSearchArgs args, Func<CancellationToken, string, Task> callback, CancellationToken cancellationToken)
        {
            // Set before the base call, unlike the find-anglers search, which sets it after.
            _isFirstPage = true;
            base.SearchDelayed(args, callback, cancellationToken);
        }

        protected override IList<IFAItem> BuildListItems()
        {
            // The whole accumulated list is passed, so rows for each page include all earlier
            // pages.
            return _listBuilderFacade.BuildListItems(_viewModel.EntityType, _following);
        }

        public IFollowableEntity GetModelById(string id)
        {
            // Returns null when nothing has been loaded yet or no loaded entity has that id.
            return _following?.FirstOrDefault(m => m.Id == id);
        }
    }

    public class FollowingSearchArgs : SearchArgs
    {
        /// <summary>
        /// Id of the user whose followed entities are searched.
        /// </summary>
        public string UserId { get; set; }
    }
}
