// Stand-in for Google Play services (no Android workload here): Android.Gms.Common.Apis.ResolvableApiException, a failed call that the user can resolve in a prompt; the stand-ins never fail this way.
using Android.App;

namespace Android.Gms.Common.Apis;

public class ResolvableApiException : ApiException
{
    public ResolvableApiException(int statusCode, string message)
        : base(statusCode, message)
    {
    }

    /// <summary>Opens the prompt; its result comes back to the activity under the request code.</summary>
    public void StartResolutionForResult(Activity activity, int requestCode)
    {
        activity.StartActivityForResult(new Android.Content.Intent(), requestCode);
    }
}
