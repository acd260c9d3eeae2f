/*
 * Loads favorites by entity type and keeps a cache that callers can clear or adjust one model at a
 * time with Add and Remove.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Favorites;

namespace RenvaRex.Core.ViewModels.Favorites.Utils;

public interface IFavoritesDataLoader
{
    CancellationToken CancellationToken { get; set; }
    Task<List<FavoriteModel>> GetFavoritesForAsync(EntityType type, bool reloadCache = false, bool loadOnlySpecificType = false);
    void ClearCache();
    void Add(FavoriteModel favoriteModel);
    void Remove(FavoriteModel favoriteModel);
}
