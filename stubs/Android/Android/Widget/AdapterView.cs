// Stand-in for Mono.Android (no Android workload here): Android.Widget.AdapterView, a view of adapter items whose item clicks PerformItemClick hands to the listener.
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public abstract partial class AdapterView : ViewGroup
{
    public AdapterView(Context context)
        : base(context)
    {
    }

    public AdapterView(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public IOnItemClickListener OnItemClickListener { get; set; }

    /// <summary>Tells the item click listener that the item was clicked; true when there was one.</summary>
    public bool PerformItemClick(View view, int position, long id)
    {
        if (OnItemClickListener == null)
            return false;
        OnItemClickListener.OnItemClick(this, view, position, id);
        return true;
    }
}
