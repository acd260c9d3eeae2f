/*
 * Identified entity with a settable profile photo.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Models.Imaging;

    public interface IProfilePhoto : IId
    {
        Media ProfilePhoto { get; set; }
    }
}
