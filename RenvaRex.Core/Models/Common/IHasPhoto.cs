/*
 * Any model that exposes a single read-only photo as media.
 */
namespace RenvaRex.Core.Models.Common
{
    using RenvaRex.Core.Models.Imaging;

    public interface IHasPhoto
    {
        Media Photo { get; }
    }
}
