using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Services;

/// <summary>
/// REST calls for the user's favourites, under api/favorites. Places (waters, buoys, gauges,
/// named places, access points and structures) are listed with distances and so need the user's
/// location; posts, people, communities, species and gear do not.
/// </summary>
public class FavoritesService : BaseRestApiService, IFavoritesService
{
    public FavoritesService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public EntityType[] TypesNeedingLocation { get; } =
    {
        EntityType.BodyOfWater, EntityType.Buoy, EntityType.Gauge, EntityType.Place, EntityType.AccessPoint, EntityType.UnderwaterStructure
    };

    public EntityType[] TypesNotNeedingLocation { get; } =
    {
        EntityType.Catch, EntityType.Location, EntityType.Report, EntityType.PhotoPost, EntityType.User, EntityType.Group, EntityType.Page,
        EntityType.FishSpecies, EntityType.TackleGear
    };

    /// <summary>
    /// One "type" argument per type, with its number.
    /// </summary>
    public async Task<List<FavoriteModel>> GetFavoritesForAsync(EntityType[] types, CancellationToken cancellationToken)
    {
        var query = string.Join("&", (types ?? Array.Empty<EntityType>()).Select(t => $"type={(int)t}"));
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/favorites?{query}";
        var (favorites, _) = await _restApiService.Get<List<FavoriteModel>>(url, null, true, cancellationToken);

        return favorites ?? new List<FavoriteModel>();
    }

    /// <summary>
    /// True once the server took the favourite; a failure throws ApiServiceException.
    /// </summary>
    public async Task<bool?> FavoriteAsync(string entityId, EntityType entityType, CancellationToken cancellationToken)
    {
        await _restApiService.Post<object>(FavoriteUrl(entityId, entityType), null, true, cancellationToken);

        return true;
    }

    public async Task<bool?> RemoveFavoriteAsync(string entityId, EntityType entityType, CancellationToken cancellationToken)
    {
        await _restApiService.Delete<object>(FavoriteUrl(entityId, entityType), null, true, cancellationToken);

        return true;
    }

    private static string FavoriteUrl(string entityId, EntityType entityType) => $"{HttpConstants.FA_GENERAL_API_URL}api/favorites/{entityType.ToPluralRouteString()}/{entityId}";
}
