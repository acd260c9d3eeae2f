/*
 * Chooses a detail screen from the entity's EntityType and navigates there through MvvmCross. Most
 * branches build a stub model that holds only the id, sometimes with the name. Tackle gear is the
 * exception: its product is fetched before the screen opens. DetailsPreferences may supply a
 * source, which is tracked and also passed to the water screen. Order matters in the switch: the
 * named cases are tried before the IsPost guard, and any type that matches none of them falls
 * through to the location screen.
 */
using MvvmCross.Navigation;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.BodyofWater;
using RenvaRex.Core.ViewModels.FAPages;
using RenvaRex.Core.ViewModels.FishSpecies;
using RenvaRex.Core.ViewModels.Groups;
using RenvaRex.Core.ViewModels.Locations;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.TackleGear;

namespace RenvaRex.Core.Services.Navigations;

/// <summary>
/// Opens the detail screen that fits the entity's type: anglers, groups, pages, waters, species,
/// posts and tackle gear have their own screens; every other place (access points, structures,
/// waypoints, buoys, gauges, places) opens the location details. The screen loads the entity by
/// id; a name, when the entity has one, shows while it loads.
/// </summary>
public class DetailsNavigationService : IDetailsNavigationService
{
    private readonly IMvxNavigationService _navigationService;
    private readonly ILog _log;
    private readonly ITackleGearServiceNew _tackleGearService;

    public DetailsNavigationService(IMvxNavigationService navigationService, ILog log, ITackleGearServiceNew tackleGearService)
    {
        _navigationService = navigationService;
        _log = log;
        _tackleGearService = tackleGearService;
    }

    public Task ShowDetailsAsync(IIdentifiableEntityType entity, DetailsPreferences? preferences = null)
    {
        // A null entity opens nothing and tracks nothing; the caller still gets a completed task.
        if (entity == null)
        {
            return Task.CompletedTask;
        }

        // Tracking happens only when a source is given; SearchTerm is not read here.
        if (preferences?.Source != null)
        {
            _log.TrackAction(nameof(DetailsNavigationService), "ShowDetails", new() { { "Type", entity.Type.ToString() }, { "Source", preferences.Source } });
        }

        // The name is null when the entity does not implement INamedEntity or has no name; screens
        // that take a name then get null.
        var name = (entity as INamedEntity)?.Name?.ToString();

        switch (entity.Type)
        {
            case EntityType.User:
                // The profile model carries only the id.
                return _navigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(new AnglerProfileViewModel.Parameters
                {
                    AnglerProfile = new AnglerDetailModel { Id = entity.Id }
                });
            case EntityType.Group:
                return _navigationService.Navigate<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters
                {
                    Group = new Group { Id = entity.Id }
                });
            case EntityType.Page:
                // The page id is passed twice, as Id and inside the FAPage stub.
                return _navigationService.Navigate<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(new FAPageDetailsViewModel.Parameters
                {
                    Id = entity.Id,
                    FAPage = new FAPage { Id = entity.Id }
                });
            case EntityType.BodyOfWater:
                // A Location is handed over whole; any other entity gives its id and name, with
                // null as the third argument.
                var waterParameters = entity is Location location
                    ? new PagedBodyOfWaterDetailViewModel.Parameters(location)
                    : new PagedBodyOfWaterDetailViewModel.Parameters(entity.Id, name, null);
                // Of all the screens, only the water screen receives the navigation source.
                waterParameters.Source = preferences?.Source;
                return _navigationService.Navigate<PagedBodyOfWaterDetailViewModel, PagedBodyOfWaterDetailViewModel.Parameters>(waterParameters);
            case EntityType.FishSpecies:
                return _navigationService.Navigate<PagedFishSpeciesDetailViewModel, PagedFishSpeciesDetailViewModel.Parameters>(
                    new PagedFishSpeciesDetailViewModel.Parameters(entity.Id, name, null));
            case EntityType.TackleGear:
            // Both gear types go through ShowTackleGearAsync, so the entity's id is used as the
            // product id in either case.
            case EntityType.TackleGearProduct:
                return ShowTackleGearAsync(entity.Id);
            // This guard is reached only by types not matched above; the post's own type is passed
            // on so the screen knows which kind of post to load.
            case var postType when postType.IsPost():
                return _navigationService.Navigate<PostDetailViewModel, PostDetailViewModel.Parameters>(new PostDetailViewModel.Parameters
                {
                    PostId = entity.Id,
                    PostType = postType
                });
            default:
                // An entity that is already a Location is reused; anything else becomes a stub
                // carrying its id, type and name, so a waypoint that is not a Location opens as a
                // Location with the waypoint type.
                var place = entity as Location ?? new Location { Id = entity.Id, Type = entity.Type, Name = name };
                return _navigationService.Navigate<LocationDetailViewModel, Location>(place);
        }
    }

    /// <summary>
    /// The overview shows the product as the catalogue holds it: its model, category and brand.
    /// </summary>
    private async Task ShowTackleGearAsync(string productId)
    {
        // Navigation waits for this fetch, which has no cancellation token; if it throws, the
        // exception reaches the caller and no screen opens.
        var product = await _tackleGearService.GetTackleGearDetail(productId, CancellationToken.None);
        await _navigationService.Navigate<TackleGearOverviewViewModel, TackleGearOverviewViewModel.Parameters>(new TackleGearOverviewViewModel.Parameters
        {
            Product = product
        });
    }
}
