using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Locations.Utils;

namespace RenvaRex.Core.ViewModels.Favorites.Utils;

/// <summary>
/// The row menu of a favorites list (open the favorite, remove it from the favorites) and the list
/// kept in step with favorites added or removed anywhere in the app.
/// </summary>
public class FavoritesListHelper : IFavoritesListHelper
{
    private readonly IContextMenu _contextMenu;
    private readonly IFavoritesService _favoritesService;
    private readonly IUserInteraction _userInteraction;
    private readonly IFAMvxMessenger _messenger;
    private readonly ILog _log;
    private IFavoriteslistViewModel _viewModel;

    public FavoritesListHelper(
        IContextMenu contextMenu,
        IFavoritesService favoritesService,
        IUserInteraction userInteraction,
        IFAMvxMessenger messenger,
        ILog log)
    {
        _contextMenu = contextMenu;
        _favoritesService = favoritesService;
        _userInteraction = userInteraction;
        _messenger = messenger;
        _log = log;
    }

    public void Initialize(IFavoriteslistViewModel viewModel) => _viewModel = viewModel;

    /// <summary>
    /// The menu of a row: open it, or remove it from the favorites. A row whose favorite is no longer
    /// in the list has no menu.
    /// </summary>
    public async void ShowItemMenu(IId item)
    {
        try
        {
            var favorite = _viewModel?.Favorites?.FirstOrDefault(f => f.Id == item?.Id);
            if (favorite == null)
            {
                return;
            }

            var choice = await _contextMenu.ShowAsync(favorite.Name, new[]
            {
                new AsyncMenuItem { Title = Strings.ViewDetails, AsyncAction = () => _viewModel.ShowDetailsAsync(item) },
                new AsyncMenuItem { Title = Strings.RemoveFromFavorites, AsyncAction = () => RemoveAsync(favorite), IsDestructive = true },
            });

            if (choice?.AsyncAction != null)
            {
                await choice.AsyncAction();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            _userInteraction.LowPriorityAlert(Strings.Common_GeneralAppError);
        }
    }

    /// <summary>
    /// Adds the favorite to the shown list, or removes it, and rebuilds the rows.
    /// </summary>
    public void SetFavorite(bool newStatus, FavoriteModel favoriteModel)
    {
        if (_viewModel == null || _viewModel.ItemsIsNull || favoriteModel == null)
        {
            return;
        }

        var favorites = _viewModel.Favorites.Where(f => f.Id != favoriteModel.Id).ToList();
        if (newStatus)
        {
            favorites.Insert(0, favoriteModel);
        }

        _viewModel.SetFavorites(favorites);
        _viewModel.BuildListItems();
    }

    /// <summary>
    /// Only favorites of the list's entity type change the list.
    /// </summary>
    public void OnFavoriteMessage(FavoriteMessage message)
    {
        if (message?.Favorite == null || message.Favorite.Type != _viewModel?.EntityType)
        {
            return;
        }

        SetFavorite(message.Action == FavoriteMessageAction.Added, message.Favorite);
    }

    /// <summary>
    /// Removes the favorite on the server; the message it publishes updates this list and every
    /// other one showing it. A failed removal leaves the list as it is.
    /// </summary>
    private async Task RemoveAsync(FavoriteModel favorite)
    {
        var result = await _favoritesService.RemoveFavoriteAsync(favorite.Id, favorite.Type, CancellationToken.None);
        if (!result.HasValue)
        {
            _userInteraction.LowPriorityAlert(Strings.Common_GeneralServerError);
            return;
        }

        _messenger.Publish(new FavoriteMessage(this, favorite, FavoriteMessageAction.Removed));
    }
}
