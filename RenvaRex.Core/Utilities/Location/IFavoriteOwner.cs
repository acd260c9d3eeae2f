/*
 * Accepts a new favorite status through SetFavorite.
 */
namespace RenvaRex.Core.Utilities.Location
{
    public interface IFavoriteOwner
    {
        void SetFavorite(bool newStatus);
    }
}
