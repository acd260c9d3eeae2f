// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.FacebookException.

namespace Xamarin.Facebook;

public class FacebookException : Java.Lang.RuntimeException
{
    public FacebookException(string message)
        : base(message)
    {
    }
}
