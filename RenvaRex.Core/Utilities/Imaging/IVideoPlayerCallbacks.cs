/*
 * Raises events when a video's playing status changes and when its current time changes.
 */
using System;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IVideoPlayerCallbacks
    {
        event EventHandler<VideoStatusChangedEventArgs> PlayingStatusChanged;
        event EventHandler<VideoTimeChangedEventArgs> CurrentTimeChanged;
    }
}
