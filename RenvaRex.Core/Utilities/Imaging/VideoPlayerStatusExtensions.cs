/*
 * Sorts VideoPlayerStatus values into a playing group and a paused group through two extension
 * predicates; the groups share no value, so at most one returns true for any status.
 */
namespace RenvaRex.Core.Utilities.Imaging;

public static class VideoPlayerStatusExtensions
{
    /// <summary>
    /// NewVideo and NoVideo count as neither playing nor paused.
    /// </summary>
    public static bool IsPlaying(this VideoPlayerStatus status) =>
        status == VideoPlayerStatus.UserPlaying || status == VideoPlayerStatus.AutoPlaying ||
        status == VideoPlayerStatus.PagePlaying;
	
    /// <summary>
    /// Any status outside these four, including every playing one, returns false.
    /// </summary>
    public static bool IsPaused(this VideoPlayerStatus status) =>
        status == VideoPlayerStatus.AutoPaused || status == VideoPlayerStatus.UserPaused ||
        status == VideoPlayerStatus.ForcedPaused || status == VideoPlayerStatus.ScrollPaused;
}
