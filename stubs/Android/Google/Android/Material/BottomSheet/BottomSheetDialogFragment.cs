// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.BottomSheet.BottomSheetDialogFragment, a dialog fragment shown in a BottomSheetDialog.
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;

namespace Google.Android.Material.BottomSheet;

public class BottomSheetDialogFragment : AppCompatDialogFragment
{
    public BottomSheetDialogFragment()
    {
    }

    protected BottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new BottomSheetDialog(RequireContext(), Theme);
}
