/*
 * Decides asynchronously whether a given Media item should be included.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IMediaFilterHelper
    {
        Task<bool> ShouldIncludeMedia(Media media);
    }
}
