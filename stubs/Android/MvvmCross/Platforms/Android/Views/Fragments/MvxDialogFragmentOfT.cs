// Stand-in for MvvmCross's Android platform (no Android workload here): MvxDialogFragment<TViewModel>, an MvxDialogFragment with a typed view model.
using Android.Runtime;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views.Fragments;

public class MvxDialogFragment<TViewModel> : MvxDialogFragment where TViewModel : class, IMvxViewModel
{
    public MvxDialogFragment()
    {
    }

    protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public new TViewModel ViewModel
    {
        get => base.ViewModel as TViewModel;
        set => base.ViewModel = value;
    }
}
