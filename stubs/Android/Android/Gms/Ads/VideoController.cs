// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.VideoController of an ad's video; nothing plays.

namespace Android.Gms.Ads;

public sealed class VideoController : Java.Lang.Object
{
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
}
