/*
 * Lists the fish species linked to one piece of tackle gear, fetched page by page from the tackle
 * gear service. When none exist it shows a large square placeholder with a message naming the
 * gear, and above the list it places a fixed header.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public class
        FishSpeciesForTackleGearListViewModelComponent : FishSpeciesActionListViewModelComponent
    {
        private readonly ITackleGearService _tackleGearService;

        public FishSpeciesForTackleGearListViewModelComponent(ITackleGearService tackleGearService,
            IListItemBuilder listItemBuilder, ICoreServices coreServices) : base(listItemBuilder, coreServices)
        {
            _tackleGearService = tackleGearService;
        }

        protected override async Task<(IList<FishSpeciesSummaryModel>, string)> GetDataAsync(string entityId,
            string paginationToken, System.Threading.CancellationToken cancellationToken)
        {
            // Requests pages of 20 using the view model's entity id, the same value the base
            // passes in as entityId, and returns the service's model list and next-page token
            // unchanged.
            var result =
                await _tackleGearService.GetTackleGearFishSpecies(_viewModel.EntityId, 20, paginationToken,
                    cancellationToken);

            return result;
        }

        public override void ShowEmptyMessage()
        {
            // The body names the gear through the view model's entity name and uses the plural
            // species label.
            _viewModel.MessageViewModelComponent.Show(Strings.NoSpecies,
                string.Format(Strings.XDoesNotHaveAnyAssociatedYJustYet, _viewModel.EntityName,
                    Enums.EntityType.FishSpecies.Pluralize(true)),
                Enums.EntityType.FishSpecies.GetNoEntitiesPlaceholder(),
                imageSize: AMVImageSize.Large,
                imageStyle: ImageStyle.Square);
        }

        public override FAListHeaderItem GetHeader()
        {
            // A new header item is built on each call.
            return new FAListHeaderItem() { Title = Strings.SpeciesCaughtWithThisGear };
        }
    }
}
