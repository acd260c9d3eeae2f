// Stand-in for MvvmCross's Android platform (no Android workload here): IMvxAndroidView, an MvvmCross activity.
using Android.Content;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views;

public interface IMvxAndroidView : IMvxBindingContextOwner, IMvxLayoutInflaterHolder
{
    object DataContext { get; set; }

    IMvxViewModel ViewModel { get; set; }

    void MvxInternalStartActivityForResult(Intent intent, int requestCode);
}
