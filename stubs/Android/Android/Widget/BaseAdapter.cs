// Stand-in for Mono.Android (no Android workload here): Android.Widget.BaseAdapter, the adapter members a bound adapter overrides.
using Android.Runtime;
using Android.Views;

namespace Android.Widget;

public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
{
    protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public abstract int Count { get; }

    public abstract Java.Lang.Object GetItem(int position);

    public abstract long GetItemId(int position);

    public abstract View GetView(int position, View convertView, ViewGroup parent);
}
