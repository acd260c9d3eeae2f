/*
 * Identified entity with a settable cover photo.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models.Imaging;

    public interface ICoverPhoto : IId
    {
        Media CoverPhoto { get; set; }
    }
}
