// Stand-in for Mono.Android (no Android workload here): Android.Widget.AdapterView.IOnItemClickListener.
using Android.Runtime;
using Android.Views;

namespace Android.Widget;

public abstract partial class AdapterView
{
    public interface IOnItemClickListener : IJavaObject
    {
        void OnItemClick(AdapterView parent, View view, int position, long id);
    }
}
