/*
 * A view model that shows a list of favorites for one EntityType: SetFavorites supplies the list,
 * BuildListItems builds it asynchronously, and ShowDetailsAsync opens any item that has an id.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Favorites;

public interface IFavoriteslistViewModel
{
    IList<FavoriteModel> Favorites { get; }
    EntityType EntityType { get; }
    bool ItemsIsNull { get; }
    IMessageViewModelComponent MessageViewModelComponent { get; }
    Task BuildListItems();
    Task ShowDetailsAsync(IId item);
    void SetFavorites(List<FavoriteModel> favorites);
}
