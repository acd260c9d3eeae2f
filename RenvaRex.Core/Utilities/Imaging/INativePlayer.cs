/*
 * Drives a platform video player for one TNativeVideo at a time. SetVideo loads a video at a given
 * time and ClearCurrentVideo drops it. Play, Pause, Stop, Seek, muting and a resolution cap
 * control playback. Events report time, readiness, the first frame, waiting, audio and a full
 * resource.
 */
using System;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface INativePlayer<TNativeVideo> : IDisposable
        where TNativeVideo : INativeVideo
    {
        event EventHandler<EventArgs> OnCurrentTimeChanged;
        event EventHandler<NativeVideoReadyEventArgs> OnVideoIsReady;
        event EventHandler<EventArgs> OnFirstFrameRendered;
        event EventHandler<EventArgs> OnWaitingChanged;
        event EventHandler<EventArgs> OnAudioStatusChanged;
        event EventHandler<ResourceEventArgs> OnResourceIsFull;

        TimeSpan CurrentTime { get; }
        bool IsWaitingToPlay { get; }
        bool Muted { get; }

        void ClearCurrentVideo();
        void SetVideo(TNativeVideo video, TimeSpan currentTime);

        void Play();
        void Pause();
        void Stop();
        void SetIsMuted(bool isMuted);
        /// <summary>
        /// Seek takes seconds as a double, while CurrentTime and SetVideo use TimeSpan.
        /// </summary>
        void Seek(double seconds);
        void SetMaxResolution(MediaSize maxResolution);
    }
}
