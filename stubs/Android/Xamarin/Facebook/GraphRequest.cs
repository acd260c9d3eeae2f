// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.GraphRequest. Facebook is unreachable here: a request answers its callback at once with an error response.

namespace Xamarin.Facebook;

public sealed partial class GraphRequest : Java.Lang.Object
{
    readonly ICallback _callback;

    GraphRequest(ICallback callback)
    {
        _callback = callback;
    }

    public static GraphRequest NewGraphPathRequest(AccessToken accessToken, string graphPath, ICallback callback) => new GraphRequest(callback);

    public GraphRequestAsyncTask ExecuteAsync()
    {
        _callback?.OnCompleted(new GraphResponse(new FacebookRequestError(-1, "Facebook is not available here.")));
        return new GraphRequestAsyncTask();
    }
}
