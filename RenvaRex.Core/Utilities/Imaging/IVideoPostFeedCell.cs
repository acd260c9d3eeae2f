/*
 * A feed cell with media that can start or stop tracking videos and play its video if any. It
 * carries active, visible, visible-percentage and covered state.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IVideoPostFeedCell
    {
        void StartTrackingVideos();
        void StopTrackingVideos();
        void PlayVideoIfAny();
        bool IsMediaActive { get; set; }
        bool IsMediaVisible { get; set; }
        double MediaVisiblePercentage { get; set; }
        bool IsCovered { get; }
    }
}
