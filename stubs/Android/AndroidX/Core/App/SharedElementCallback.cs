// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.App.SharedElementCallback.
using Android.Views;

namespace AndroidX.Core.App;

public abstract class SharedElementCallback : Java.Lang.Object
{
    public virtual void OnMapSharedElements(IList<string> names, IDictionary<string, global::Android.Views.View> sharedElements)
    {
    }
}
