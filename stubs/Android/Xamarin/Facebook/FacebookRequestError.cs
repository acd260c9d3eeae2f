// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.FacebookRequestError, why a Graph request failed.

namespace Xamarin.Facebook;

public sealed class FacebookRequestError : Java.Lang.Object
{
    internal FacebookRequestError(int errorCode, string errorMessage)
    {
        ErrorCode = errorCode;
        ErrorMessage = errorMessage;
    }

    public int ErrorCode { get; }

    public string ErrorMessage { get; }
}
