// Stand-in for Firebase Cloud Messaging (no Android workload here): Firebase.Messaging.FirebaseMessaging; there is no Firebase project, so there is no push token (the token task's result is null).

namespace Firebase.Messaging;

public sealed class FirebaseMessaging : Java.Lang.Object
{
    public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

    FirebaseMessaging()
    {
    }

    public Android.Gms.Tasks.Task GetToken() => new Android.Gms.Tasks.Task(null);

    public Android.Gms.Tasks.Task DeleteToken() => new Android.Gms.Tasks.Task(null);
}
