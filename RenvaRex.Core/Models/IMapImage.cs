/*
 * Model that exposes a read-only map image as media.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models.Imaging;

    public interface IMapImage
    {
        Media MapImage { get; }
    }
}
