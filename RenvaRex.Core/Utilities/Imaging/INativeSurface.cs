/*
 * A surface typed to a player: it connects to a TNativePlayer and becomes the current surface. It
 * is told about ready, removed and first-rendered video, and raises window attach and detach
 * events.
 */
using System;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface INativeSurface<TNativeVideo, TNativePlayer>
        where TNativeVideo : INativeVideo
        where TNativePlayer : INativePlayer<TNativeVideo>
    {
        event EventHandler<EventArgs> OnRemovedFromWindow;
        event EventHandler<EventArgs> OnAddedToWindow;

        void VideoIsReady();
        void VideoWasRemoved();
        void FirstFrameWasRendered();
        void ConnectToPlayer(TNativePlayer player);
        void SetAsCurrentSurface();
    }
}
