// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.Login.LoginManager. Facebook sign-in is unavailable here: a login ends at once as cancelled.
using Android.App;

namespace Xamarin.Facebook.Login;

public class LoginManager : Java.Lang.Object
{
    IFacebookCallback _callback;

    public static LoginManager Instance { get; } = new LoginManager();

    LoginManager()
    {
    }

    public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
    {
        _callback = callback;
    }

    public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
    {
        _callback?.OnCancel();
    }

    public void LogOut()
    {
    }
}
