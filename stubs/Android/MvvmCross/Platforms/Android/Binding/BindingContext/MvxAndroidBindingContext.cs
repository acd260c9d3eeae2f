// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidBindingContext, whose BindingInflate inflates like LayoutInflater.Inflate (layouts carry no bindings here).
using Android.Content;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext;

/// <summary>
/// While BindingInflate runs, this context is MvxAndroidBindingContextHelpers.Current(), so views
/// made during the inflation can pick it up.
/// </summary>
public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
{
    private readonly Context _droidContext;

    public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
        : base(source)
    {
        _droidContext = droidContext;
        LayoutInflaterHolder = layoutInflaterHolder;
    }

    public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

    public LayoutInflater LayoutInflater => LayoutInflaterHolder?.LayoutInflater;

    protected Context DroidContext => _droidContext;

    public virtual View BindingInflate(int resourceId, ViewGroup viewGroup)
        => BindingInflate(resourceId, viewGroup, viewGroup != null);

    public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
    {
        using (MvxAndroidBindingContextHelpers.Push(this))
        {
            return LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot);
        }
    }
}
