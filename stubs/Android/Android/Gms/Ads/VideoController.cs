// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.VideoController of an ad's video; nothing plays, so the lifecycle callbacks set on it are kept and never called.

namespace Android.Gms.Ads;

public sealed partial class VideoController : Java.Lang.Object
{
    VideoLifecycleCallbacks _videoLifecycleCallbacks;

    public bool HasVideoContent { get; }

    public void Mute(bool mute)
    {
    }

    public void Play()
    {
    }

    public void Pause()
    {
    }

    public VideoLifecycleCallbacks GetVideoLifecycleCallbacks() => _videoLifecycleCallbacks;

    public void SetVideoLifecycleCallbacks(VideoLifecycleCallbacks callbacks)
    {
        _videoLifecycleCallbacks = callbacks;
    }
}
