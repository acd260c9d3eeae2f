/*
 * Lists the bodies of water where the view model's fish species is found. They are fetched from
 * the fish species service in pages of 50 around the current location. Detail views opened from
 * this list carry the waters-of-species navigation source, and an empty first page shows a
 * no-waters message naming the species.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public class BodiesOfWaterForSpeciesListViewModelComponent : BodiesOfWaterActionListViewModelComponent
    {
        private readonly IFishSpeciesService _fishSpeciesService;
        private readonly ILocationService _locationService;

        protected override string WaterDetailNavigationSource => NavigationSources.WATERS_OF_FISH_SPECIES;

        public BodiesOfWaterForSpeciesListViewModelComponent(
            IFishSpeciesService fishSpeciesService,
            IListItemBuilder listItemBuilder,
            ILocationService locationService,
            ICoreServices coreServices
        ) : base(listItemBuilder, coreServices)
        {
            _fishSpeciesService = fishSpeciesService;
            _locationService = locationService;
        }

        /// <summary>
        /// The location is requested again with LocationRequest.Any for every page, and the species
        /// id sent is the view model's EntityId.
        /// </summary>
        protected override async Task<(IList<BodyOfWaterSummaryModel>, string)> GetDataAsync(
            string entityId,
            string paginationToken,
            CancellationToken cancellationToken
        )
        {
            LocationResponse location = await _locationService.GetLocationAsync(LocationRequest.Any);

            var (bodiesOfWater, paginationTokenInner) =
                await _fishSpeciesService.GetBodiesOfWaterForFishSpeciesAsync(_viewModel.EntityId, 50,
                    location.Coordinates, paginationToken, cancellationToken);

            // OfType drops null entries and other types, and a null result stays null because of
            // the ?. operator; the service's token is returned unchanged.
            return (bodiesOfWater?.OfType<BodyOfWaterSummaryModel>().ToList(), paginationTokenInner);
        }

        /// <summary>
        /// The title is Strings.NoWaters, and the body fills the shared text with the entity name
        /// and the pluralized body-of-water type, along with the body-of-water empty placeholder.
        /// </summary>
        public override void ShowEmptyMessage()
        {
            _viewModel.MessageViewModelComponent.Show(Strings.NoWaters, string.Format(Strings.XDoesNotHaveAnyAssociatedYJustYet, _viewModel.EntityName, EntityType.BodyOfWater.Pluralize(true)), EntityType.BodyOfWater.GetNoEntitiesPlaceholder());
        }
    }
}
