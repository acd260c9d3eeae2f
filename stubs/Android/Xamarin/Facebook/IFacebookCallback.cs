// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.IFacebookCallback, told how a Facebook login ended.

namespace Xamarin.Facebook;

public interface IFacebookCallback
{
    void OnCancel();

    void OnError(FacebookException error);

    void OnSuccess(Java.Lang.Object result);
}
