using System;

namespace RenvaRex.Core.Utilities.Imaging
{
    /// <summary>
    /// The playback position of a video moved.
    /// </summary>
    public class VideoTimeChangedEventArgs : EventArgs
    {
        public VideoTimeChangedEventArgs(TimeSpan currentTime, MediaDuration duration)
        {
            CurrentTime = currentTime;
            Duration = duration;
        }

        public TimeSpan CurrentTime { get; }

        public MediaDuration Duration { get; }
    }
}
