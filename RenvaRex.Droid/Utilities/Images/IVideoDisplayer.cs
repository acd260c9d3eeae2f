/*
 * Gives Android video views a visibility switch plus optional player and info roles, found by
 * casting the implementing object.
 */
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Droid.Utilities.Images
{
    public interface IVideoDisplayer
    {
        void SetVisibility(bool display);

        /// <summary>
        /// Returns null unless the implementing class also implements IVideoPlayer.
        /// </summary>
        IVideoPlayer Player() => this as IVideoPlayer;
        IVideoInfo InfoDisplayer() => this as IVideoInfo;
    }
}
