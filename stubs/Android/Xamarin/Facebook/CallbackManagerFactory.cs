// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.CallbackManagerFactory.

namespace Xamarin.Facebook;

public sealed class CallbackManagerFactory : Java.Lang.Object
{
    public static ICallbackManager Create() => new CallbackManager();
}
