// Stand-in for Mono.Android (no Android workload here): Android.Views.View.IOnClickListener.
using Android.Runtime;

namespace Android.Views;

public partial class View
{
    public interface IOnClickListener : IJavaObject
    {
        void OnClick(View v);
    }
}
