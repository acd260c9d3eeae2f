/*
 * Two playback states: Playing, which is 0 and the default, and Ended.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public enum PlaybackStatus
    {
        Playing,
        Ended
    }
}
