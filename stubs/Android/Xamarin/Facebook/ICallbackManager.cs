// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.ICallbackManager, handed the activity results of a Facebook login.
using Android.Content;

namespace Xamarin.Facebook;

public interface ICallbackManager
{
    bool OnActivityResult(int requestCode, int resultCode, Intent data);
}
