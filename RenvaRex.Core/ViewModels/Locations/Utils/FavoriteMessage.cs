using RenvaRex.Core.Models.Favorites;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Locations.Utils;

/// <summary>
/// Announces that an entity was added to or removed from the user's favorites.
/// </summary>
public class FavoriteMessage : MvxMessage
{
    public FavoriteModel Favorite { get; }
    public FavoriteMessageAction Action { get; }

    public FavoriteMessage(object sender, FavoriteModel favorite, FavoriteMessageAction action) : base(sender)
    {
        Favorite = favorite;
        Action = action;
    }
}
