// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.GraphRequestAsyncTask, a Graph request under way.

namespace Xamarin.Facebook;

public sealed class GraphRequestAsyncTask : Java.Lang.Object
{
    internal GraphRequestAsyncTask()
    {
    }
}
