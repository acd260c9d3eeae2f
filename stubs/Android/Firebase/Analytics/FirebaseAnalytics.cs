// Stand-in for Firebase Analytics (no Android workload here): Firebase.Analytics.FirebaseAnalytics; nothing is sent anywhere, and the app instance id is unknown (null).
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics;

public sealed partial class FirebaseAnalytics : Java.Lang.Object
{
    static readonly FirebaseAnalytics _instance = new FirebaseAnalytics();

    FirebaseAnalytics()
    {
    }

    public static FirebaseAnalytics GetInstance(Context context) => _instance;

    public void SetUserId(string id)
    {
    }

    public void SetUserProperty(string name, string value)
    {
    }

    public void LogEvent(string name, Bundle parameters)
    {
    }

    public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride)
    {
    }

    public void SetConsent(IDictionary<ConsentType, ConsentStatus> consentSettings)
    {
    }

    public Android.Gms.Tasks.Task GetAppInstanceId() => new Android.Gms.Tasks.Task(null);
}
