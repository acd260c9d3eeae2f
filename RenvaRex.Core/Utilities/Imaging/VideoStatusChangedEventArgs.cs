using System;

namespace RenvaRex.Core.Utilities.Imaging
{
    /// <summary>
    /// A video started or stopped playing, and whether the user asked for it.
    /// </summary>
    public class VideoStatusChangedEventArgs : EventArgs
    {
        public VideoStatusChangedEventArgs(PlaybackStatus status, bool isUserRequest)
        {
            Status = status;
            IsUserRequest = isUserRequest;
        }

        public PlaybackStatus Status { get; }

        public bool IsUserRequest { get; }
    }
}
