/*
 * Exposes a read-only IsFavorite flag.
 */
namespace RenvaRex.Core.Utilities.Location
{
    public interface IIsFavoriteEntity
    {
        bool IsFavorite { get; }
    }
}
