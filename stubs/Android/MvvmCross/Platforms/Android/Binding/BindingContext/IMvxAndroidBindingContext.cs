// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidBindingContext, a binding context that inflates layouts.
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext;

public interface IMvxAndroidBindingContext : IMvxBindingContext, IMvxLayoutInflaterHolder
{
    IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

    View BindingInflate(int resourceId, ViewGroup viewGroup);

    View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
}
