/*
 * Holds a Media image, sets it with an optional refresh flag, and supplies an IPlaybackStarter.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IMediaLoader
    {
        Media Image { get; set; }
        void SetImage(Media media, bool refresh = false);
        IPlaybackStarter GetPlaybackStarter();
    }
}
