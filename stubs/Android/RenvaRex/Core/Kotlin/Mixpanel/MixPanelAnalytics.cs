// Stand-in for the app's Kotlin Mixpanel wrapper behind binding part 007 (no Android workload here): RenvaRex.Core.Kotlin.Mixpanel.MixPanelAnalytics; nothing is sent to Mixpanel.
using Android.Content;

namespace RenvaRex.Core.Kotlin.Mixpanel;

public class MixPanelAnalytics : Java.Lang.Object
{
    public MixPanelAnalytics(Context context, string token, bool optOutTrackingDefault)
    {
    }

    public void SetUser(string userId)
    {
    }

    public void SetUserInfo(IDictionary<string, Java.Lang.Object> values)
    {
    }

    public void SetSuperProperties(IDictionary<string, Java.Lang.Object> values)
    {
    }

    public void Track(string eventName)
    {
    }

    public void Track(string eventName, IDictionary<string, Java.Lang.Object> values)
    {
    }

    public void Reset()
    {
    }
}
