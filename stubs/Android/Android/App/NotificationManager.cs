// Stand-in for Mono.Android (no Android workload here): Android.App.NotificationManager; no notification is shown here, so there is none to cancel.
using Android.Content;

namespace Android.App;

public class NotificationManager : Java.Lang.Object
{
    internal NotificationManager()
    {
    }

    public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);

    public void Cancel(int id)
    {
    }
}
