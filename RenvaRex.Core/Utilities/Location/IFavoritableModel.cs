/*
 * A favorite entity whose IsFavorite flag can be both read and set.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Location
{
    public interface IFavoritableModel : IFavoriteEntity
    {
        bool IsFavorite { get; set; }
    }
}
