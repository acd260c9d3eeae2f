// Stand-in for MvvmCross's Android platform (no Android workload here): MvxActivity<TViewModel>, an MvxActivity with a typed view model.
using Android.Runtime;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views;

public abstract class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
{
    protected MvxActivity()
    {
    }

    protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public new TViewModel ViewModel
    {
        get => base.ViewModel as TViewModel;
        set => base.ViewModel = value;
    }
}
