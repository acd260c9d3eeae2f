/*
 * Feeds an angler action list with the followers of one body of water, fetched through the
 * body-of-water service, and supplies the view name and empty-state text the list shows.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.FAList.Utils;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public class BodyOfWatersFollowersViewModelComponent : AnglersActionListViewModelComponent
    {
        private readonly IBodyOfWaterServiceNew _bodyOfWaterService;

        public BodyOfWatersFollowersViewModelComponent(
            IBodyOfWaterServiceNew bodyOfWaterService,
            IListItemBuilder listItemBuilder,
            ICoreServices coreServices)
        : base(listItemBuilder, coreServices)
        {
            _bodyOfWaterService = bodyOfWaterService;
        }

        public override string ViewName => "Followers";

        public override void ShowEmptyMessage()
        {
            // The message names the entity through the owning view model's EntityName, so
            // _viewModel must already be set when this runs.
            _viewModel.MessageViewModelComponent.Show(
                "Followers list is empty",
                $"No one has followed {_viewModel.EntityName} just yet.",
                "bodyofwater_gray_icon");
        }

        protected override Task<(IList<AnglerSummaryModel>, string)> GetDataAsync(string entityId, string paginationToken, CancellationToken cancellationToken)
        {
            // Requests pages of 50 followers for the view model's entity, passing the caller's
            // pagination token to the service unchanged.
            return _bodyOfWaterService.GetFollowers(_viewModel.EntityId, 50, paginationToken, cancellationToken);
        }
    }
}
