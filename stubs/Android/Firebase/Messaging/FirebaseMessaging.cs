// Stand-in for Firebase Cloud Messaging (no Android workload here): Firebase.Messaging.FirebaseMessaging; there is no Firebase project, so there is no push token (the token task's result is null). A run or test sends the app a message through Deliver.
using Android.Content;

namespace Firebase.Messaging;

public sealed class FirebaseMessaging : Java.Lang.Object
{
    public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

    FirebaseMessaging()
    {
    }

    public Android.Gms.Tasks.Task GetToken() => new Android.Gms.Tasks.Task(null);

    public Android.Gms.Tasks.Task DeleteToken() => new Android.Gms.Tasks.Task(null);

    /// <summary>
    /// Stand-in only: a message for the app arrives. As Firebase does, it makes the app's service whose
    /// filter takes com.google.firebase.MESSAGING_EVENT and hands it the message (here on the calling
    /// thread); an app without one gets nothing.
    /// </summary>
    public static void Deliver(RemoteMessage message)
    {
        var type = IntentFilterAttribute.Resolve(new Intent("com.google.firebase.MESSAGING_EVENT"), typeof(FirebaseMessagingService));
        if (type != null)
            ((FirebaseMessagingService)Activator.CreateInstance(type)).OnMessageReceived(message);
    }
}
