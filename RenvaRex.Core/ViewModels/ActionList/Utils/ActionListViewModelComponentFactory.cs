/*
 * Builds the list component for an ActionListViewModel mode and passes each component only the
 * services its data needs. All four components share the list item builder and core services.
 * PageFollowers gets the pages service, and the two species modes get the body-of-water or
 * tackle-gear service. BodiesOfWaterForSpecies gets the fish species service plus the location
 * service. A new component is built on every call, so each Prepare gets its own instance.
 */
using System;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.ViewModels.FAList.Utils;

namespace RenvaRex.Core.ViewModels.ActionList.Utils
{
    public class ActionListViewModelComponentFactory : IActionListViewModelComponentFactory
    {
        private readonly IFAPagesService _pagesService;
        private readonly IBodyOfWaterService _bodyOfWaterService;
        private readonly IFishSpeciesService _fishSpeciesService;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly ICoreServices _coreServices;
        private readonly ILocationService _locationService;
        private readonly ITackleGearService _tackleGearService;

        public ActionListViewModelComponentFactory(
            IFAPagesService pagesService,
            IBodyOfWaterService bodyOfWaterService,
            IFishSpeciesService fishSpeciesService,
            IListItemBuilder listItemBuilder,
            ILocationService locationService,
            ITackleGearService tackleGearService,
            ICoreServices coreServices
        )
        {
            _pagesService = pagesService;
            _bodyOfWaterService = bodyOfWaterService;
            _fishSpeciesService = fishSpeciesService;
            _listItemBuilder = listItemBuilder;
            _locationService = locationService;
            _tackleGearService = tackleGearService;
            _coreServices = coreServices;
        }
        
        public IActionListViewModelComponent Create(ActionListViewModel.Mode mode)
        {
            IActionListViewModelComponent component = null;
            
            // Each of the four modes gets its own component type. Any other value, such as
            // (Mode)7, reaches default and throws InvalidOperationException, which Prepare does
            // not catch.
            switch (mode)
            {
                case ActionListViewModel.Mode.PageFollowers:
                    component = new PageFollowersViewModelComponent(_pagesService, _listItemBuilder, _coreServices);
                    break;
                case ActionListViewModel.Mode.SpeciesForBodyOfWater:
                    component = new FishSpeciesForBodyOfWaterListViewModelComponent(_bodyOfWaterService, _listItemBuilder, _coreServices);
                    break;
                case ActionListViewModel.Mode.SpeciesForTackleGear:
                    component = new FishSpeciesForTackleGearListViewModelComponent(_tackleGearService, _listItemBuilder, _coreServices);
                    break;
                case ActionListViewModel.Mode.BodiesOfWaterForSpecies:
                    component = new BodiesOfWaterForSpeciesListViewModelComponent(_fishSpeciesService,
                        _listItemBuilder, _locationService, _coreServices);
                    break;
                default:
                    throw new InvalidOperationException($"Mode {mode} is not suported");
            }

            return component;
        }
    }
}
