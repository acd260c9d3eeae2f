// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ViewPager.Widget.PagerAdapter, whose NotifyDataSetChanged reaches the registered data set observers.
using Android.Database;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace AndroidX.ViewPager.Widget;

public abstract class PagerAdapter : Java.Lang.Object
{
    public const int PositionUnchanged = -1;
    public const int PositionNone = -2;

    private readonly List<DataSetObserver> _observers = new();

    protected PagerAdapter()
    {
    }

    protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public abstract int Count { get; }

    public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

    public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        => throw new NotSupportedException("Required method instantiateItem was not overridden");

    public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        => throw new NotSupportedException("Required method destroyItem was not overridden");

    public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

    public virtual ICharSequence GetPageTitleFormatted(int position) => null;

    public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

    public virtual float GetPageWidth(int position) => 1f;

    public virtual void StartUpdate(ViewGroup container)
    {
    }

    public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
    {
    }

    public virtual void FinishUpdate(ViewGroup container)
    {
    }

    public virtual void NotifyDataSetChanged()
    {
        foreach (var observer in _observers.ToList())
        {
            observer.OnChanged();
        }
    }

    /// <summary>
    /// This stub adds null or duplicate observers and ignores unregistering an unknown one;
    /// Android's DataSetObservable throws in each case.
    /// </summary>
    public virtual void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

    public virtual void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
}
