/*
 * Android push notification entry points: opened remote and local messages arriving as Bundles,
 * and asynchronous handling of received Firebase messages.
 */
using Android.OS;
using Firebase.Messaging;
using System.Threading.Tasks;

namespace RenvaRex.Droid.PushNotifications
{
    public interface IPlatformPushNotificationsDroid
    {
        void OnMessageOpened(Bundle bundle);
        void OnLocalMessageOpened(Bundle bundle);
        Task OnMessageReceived(RemoteMessage message);
    }
}
