// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.GraphResponse, the answer to a Graph request.
using Org.Json;

namespace Xamarin.Facebook;

public sealed class GraphResponse : Java.Lang.Object
{
    internal GraphResponse(FacebookRequestError error)
    {
        Error = error;
    }

    public FacebookRequestError Error { get; }

    public JSONObject JSONObject { get; }
}
