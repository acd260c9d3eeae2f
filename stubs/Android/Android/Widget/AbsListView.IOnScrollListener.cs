// Stand-in for Mono.Android (no Android workload here): Android.Widget.AbsListView.IOnScrollListener.
using Android.Runtime;

namespace Android.Widget;

public abstract partial class AbsListView
{
    public interface IOnScrollListener : IJavaObject
    {
        void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);

        void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
    }
}
