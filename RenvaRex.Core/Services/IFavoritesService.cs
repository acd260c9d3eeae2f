/*
 * Lists, adds and removes favorites by entity type, with two type arrays that split the types by
 * whether they need a location.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Favorites;

namespace RenvaRex.Core.Services;

public interface IFavoritesService
{
    
    EntityType[] TypesNeedingLocation { get;}
    EntityType[] TypesNotNeedingLocation { get; }
    Task<List<FavoriteModel>> GetFavoritesForAsync(EntityType[] types, CancellationToken cancellationToken);
    /// <summary>
    /// Both change calls return a nullable bool, so null is a third outcome besides true and false.
    /// </summary>
    Task<bool?> FavoriteAsync(string entityId, EntityType entityType, CancellationToken cancellationToken);
    Task<bool?> RemoveFavoriteAsync(string entityId, EntityType entityType, CancellationToken cancellationToken);
}
