// Stand-in for MvvmCross's Android platform (no Android workload here): MvxBottomSheetDialogFragment<TViewModel>, an MvxBottomSheetDialogFragment with a typed view model.
using Android.Runtime;
using MvvmCross.ViewModels;

namespace MvvmCross.DroidX.Material;

public class MvxBottomSheetDialogFragment<TViewModel> : MvxBottomSheetDialogFragment where TViewModel : class, IMvxViewModel
{
    public MvxBottomSheetDialogFragment()
    {
    }

    protected MvxBottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public new TViewModel ViewModel
    {
        get => base.ViewModel as TViewModel;
        set => base.ViewModel = value;
    }
}
