/*
 * Lists the anglers who follow the page identified by the view model's EntityId, under the
 * Followers title. Rows and taps come from AnglersActionListViewModelComponent, and this class
 * adds the fetch and the empty message.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public class PageFollowersViewModelComponent : AnglersActionListViewModelComponent
    {
        private readonly IFAPagesService _pagesService;

        public override string ViewName => Strings.Followers;

        public PageFollowersViewModelComponent(
            IFAPagesService pagesService,
            IListItemBuilder listItemBuilder,
            ICoreServices coreServices
        ) : base(listItemBuilder, coreServices)
        {
            _pagesService = pagesService;
        }

        public override void ShowEmptyMessage()
        {
            // The page name fills the "no one has followed" text, and the group empty placeholder
            // is shown.
            _viewModel.MessageViewModelComponent.Show(
                Strings.FollowersListIsEmpty,
                string.Format(Strings.NoOneHasFollowedXJustYet, _viewModel.EntityName),
                EntityType.Group.GetNoEntitiesPlaceholder()
            );
        }

        protected override async Task<(IList<AnglerSummaryModel>, string)> GetDataAsync(
            string entityId,
            string paginationToken,
            CancellationToken cancellationToken
        )
        {
            // No page size is passed here, unlike in the water and species components; the
            // service's followers and next token are returned unchanged.
            return await _pagesService.GetFollowers(_viewModel.EntityId, paginationToken, cancellationToken);
        }
    }
}
