// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.VideoController.VideoLifecycleCallbacks, told of an ad video's playback.

namespace Android.Gms.Ads;

public sealed partial class VideoController
{
    public abstract class VideoLifecycleCallbacks : Java.Lang.Object
    {
        public virtual void OnVideoEnd()
        {
        }

        public virtual void OnVideoPause()
        {
        }

        public virtual void OnVideoPlay()
        {
        }
    }
}
