/*
 * Controls one video by id: reports its VideoPlayerStatus and plays or pauses, flagging user
 * requests.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IVideoRemoteControl
    {
        string VideoId { get; }
        VideoPlayerStatus PlayerStatus { get; }

        void Play(bool isUserRequest);
        void Pause(bool isUserRequest);
    }
}
