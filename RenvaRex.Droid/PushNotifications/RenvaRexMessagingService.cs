using Android.App;
using Android.Content;
using Firebase.Messaging;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;

namespace RenvaRex.Droid.PushNotifications
{
    /// <summary>
    /// The service Firebase hands the app's remote messages to. A message can come while the app is
    /// not running, so the setup is made sure of first; the platform's push notifications then handle
    /// the message before Firebase is answered.
    /// </summary>
    [Service(Exported = false)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class RenvaRexMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            Mvx.IoCProvider.Resolve<IPlatformPushNotificationsDroid>().OnMessageReceived(message).Wait();
        }
    }
}
