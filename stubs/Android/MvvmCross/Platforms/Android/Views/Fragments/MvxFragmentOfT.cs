// Stand-in for MvvmCross's Android platform (no Android workload here): MvxFragment<TViewModel>, an MvxFragment with a typed view model.
using Android.Runtime;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments;

public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
{
    public MvxFragment()
    {
    }

    protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public new TViewModel ViewModel
    {
        get => base.ViewModel as TViewModel;
        set => base.ViewModel = value;
    }
}
