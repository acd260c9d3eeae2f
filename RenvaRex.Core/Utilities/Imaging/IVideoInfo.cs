/*
 * Receives a video's duration as a MediaDuration.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IVideoInfo
    {
        void SetDuration(MediaDuration time);
    }
}
