// Stand-in for Firebase Cloud Messaging (no Android workload here): Firebase.Messaging.FirebaseMessagingService, the app's service (declaring the com.google.firebase.MESSAGING_EVENT filter) that Firebase hands the messages for the app to (FirebaseMessaging.Deliver).

namespace Firebase.Messaging;

public abstract class FirebaseMessagingService : Android.App.Service
{
    public virtual void OnMessageReceived(RemoteMessage message)
    {
    }
}
