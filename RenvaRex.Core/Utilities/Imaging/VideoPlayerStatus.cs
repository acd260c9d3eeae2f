/*
 * Nine player states: no video, new video, four paused kinds and three playing kinds. NoVideo is
 * the default.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public enum VideoPlayerStatus
    {
        NoVideo,
        NewVideo,
        UserPaused,
        AutoPaused,
        ForcedPaused,
        UserPlaying,
        AutoPlaying,
        PagePlaying,
        ScrollPaused
    }
}
