// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.GraphRequest.IGraphJSONArrayCallback.
using Org.Json;

namespace Xamarin.Facebook;

public sealed partial class GraphRequest
{
    public interface IGraphJSONArrayCallback
    {
        void OnCompleted(JSONArray objects, GraphResponse response);
    }
}
