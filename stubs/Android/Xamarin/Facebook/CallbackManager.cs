// Stand-in for the Facebook Android SDK (no Android workload here): the callback manager CallbackManagerFactory makes; no Facebook activity ever returns a result, so it handles none.
using Android.Content;

namespace Xamarin.Facebook;

sealed class CallbackManager : Java.Lang.Object, ICallbackManager
{
    public bool OnActivityResult(int requestCode, int resultCode, Intent data) => false;
}
