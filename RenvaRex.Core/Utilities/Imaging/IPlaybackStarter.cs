/*
 * Starts or pauses playback, flagging whether the user asked for it.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IPlaybackStarter
    {
        void StartPlaying(bool isUserRequest);
        void Pause(bool isUserRequest);
    }
}
