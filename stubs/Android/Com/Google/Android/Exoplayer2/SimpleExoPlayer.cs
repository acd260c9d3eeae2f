// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.SimpleExoPlayer. Nothing plays here: the player keeps what is set on it and stays idle, so its listeners are never called.
using Android.Views;
using Com.Google.Android.Exoplayer2.Source;

namespace Com.Google.Android.Exoplayer2;

public partial class SimpleExoPlayer : Java.Lang.Object
{
    SimpleExoPlayer()
    {
    }

    public event EventHandler RenderedFirstFrame;

    public float Volume { get; set; } = 1f;

    public bool PlayWhenReady { get; set; }

    public int PlaybackState => Player.StateIdle;

    public long CurrentPosition { get; private set; }

    public long Duration => C.TimeUnset;

    public void AddListener(IPlayerEventListener listener)
    {
    }

    public void RemoveListener(IPlayerEventListener listener)
    {
    }

    public void Prepare(IMediaSource mediaSource)
    {
    }

    public void SeekTo(long positionMs)
    {
        CurrentPosition = positionMs;
    }

    public void Stop(bool reset)
    {
    }

    public void Release()
    {
    }

    public void SetVideoSurfaceView(SurfaceView surfaceView)
    {
    }

    public void SetVideoTextureView(TextureView textureView)
    {
    }

    public void ClearVideoSurface()
    {
    }
}
