// Stand-in for Mono.Android (no Android workload here): Android.Views.View.IOnLongClickListener.
using Android.Runtime;

namespace Android.Views;

public partial class View
{
    public interface IOnLongClickListener : IJavaObject
    {
        bool OnLongClick(View v);
    }
}
