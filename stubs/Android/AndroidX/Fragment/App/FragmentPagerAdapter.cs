// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Fragment.App.FragmentPagerAdapter, a pager adapter whose pages are fragments added to its FragmentManager when instantiated.
using Android.Runtime;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AndroidX.Fragment.App;

public abstract class FragmentPagerAdapter : PagerAdapter
{
    public const int BehaviorSetUserVisibleHint = 0;
    public const int BehaviorResumeOnlyCurrentFragment = 1;

    private readonly FragmentManager _fragmentManager;

    protected FragmentPagerAdapter(FragmentManager fm)
        : this(fm, BehaviorSetUserVisibleHint)
    {
    }

    /// <summary>
    /// The behavior argument is ignored here; in AndroidX, BehaviorResumeOnlyCurrentFragment keeps
    /// pages other than the current one from being resumed.
    /// </summary>
    protected FragmentPagerAdapter(FragmentManager fm, int behavior)
    {
        _fragmentManager = fm;
    }

    protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public abstract Fragment GetItem(int position);

    public virtual long GetItemId(int position) => position;

    public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
    {
        var fragment = GetItem(position);
        if (!fragment.IsAdded)
        {
            _fragmentManager.BeginTransaction().Add(container?.Id ?? 0, fragment).CommitNowAllowingStateLoss();
        }

        return fragment;
    }

    public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
    {
        if (@object is Fragment { IsAdded: true } fragment)
        {
            // Removes the fragment at once; AndroidX's FragmentPagerAdapter detaches it instead,
            // keeping it in the manager.
            _fragmentManager.BeginTransaction().Remove(fragment).CommitNowAllowingStateLoss();
        }
    }

    public override bool IsViewFromObject(View view, Java.Lang.Object @object) => (@object as Fragment)?.View == view;
}
