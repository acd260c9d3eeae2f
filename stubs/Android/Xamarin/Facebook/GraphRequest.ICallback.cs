// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.GraphRequest.ICallback.

namespace Xamarin.Facebook;

public sealed partial class GraphRequest
{
    public interface ICallback
    {
        void OnCompleted(GraphResponse response);
    }
}
