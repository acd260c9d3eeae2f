/*
 * Initialize takes the list view model the helper works with, and the other calls act on an item,
 * a favorite status change, or a FavoriteMessage.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.ViewModels.Locations.Utils;

namespace RenvaRex.Core.ViewModels.Favorites.Utils;

public interface IFavoritesListHelper
{
    void Initialize(IFavoriteslistViewModel viewModel);
    void ShowItemMenu(IId item);
    void SetFavorite(bool newStatus, FavoriteModel favoriteModel);
    void OnFavoriteMessage(FavoriteMessage message);
}
