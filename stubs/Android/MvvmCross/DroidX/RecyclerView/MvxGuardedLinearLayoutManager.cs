// Stand-in for MvvmCross's Android platform (no Android workload here): MvxGuardedLinearLayoutManager, the default layout manager of an MvxRecyclerView.
using Android.Content;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;

namespace MvvmCross.DroidX.RecyclerView;

public class MvxGuardedLinearLayoutManager : LinearLayoutManager
{
    public MvxGuardedLinearLayoutManager(Context context)
        : base(context)
    {
    }

    protected MvxGuardedLinearLayoutManager(IntPtr ptr, JniHandleOwnership transfer)
        : base(ptr, transfer)
    {
    }
}
