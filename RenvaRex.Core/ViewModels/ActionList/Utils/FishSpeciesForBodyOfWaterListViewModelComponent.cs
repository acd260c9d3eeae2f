/*
 * Lists the fish species found in the view model's body of water. They are fetched from the body
 * of water service 50 at a time, using the previous page's pagination token, and an empty first
 * page shows a no-species message naming the water.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public class FishSpeciesForBodyOfWaterListViewModelComponent : FishSpeciesActionListViewModelComponent
    {
        private readonly IBodyOfWaterService _bodyOfWaterService;
        
        public FishSpeciesForBodyOfWaterListViewModelComponent(
            IBodyOfWaterService bodyOfWaterService,
            IListItemBuilder listItemBuilder,
            ICoreServices coreServices
        ) : base(listItemBuilder, coreServices)
        {
            _bodyOfWaterService = bodyOfWaterService;
        }

        protected override async Task<(IList<FishSpeciesSummaryModel>, string)> GetDataAsync(
            string entityId,
            string paginationToken,
            CancellationToken cancellationToken
        )
        {
            // The service's list and next token are returned as is, and the id sent is the view
            // model's EntityId.
            return await _bodyOfWaterService.GetFishSpeciesForBodyOfWaterAsync(_viewModel.EntityId, 50,
                    paginationToken, cancellationToken);
        }

        public override void ShowEmptyMessage()
        {
            // The body fills the shared "does not have any associated" text with the water's name
            // and the pluralized fish species type, along with the species empty placeholder.
            _viewModel.MessageViewModelComponent.Show(Strings.NoSpecies, string.Format(Strings.XDoesNotHaveAnyAssociatedYJustYet, _viewModel.EntityName, EntityType.FishSpecies.Pluralize(true)), EntityType.FishSpecies.GetNoEntitiesPlaceholder());
        }
    }
}
