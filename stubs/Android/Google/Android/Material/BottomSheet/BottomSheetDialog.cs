// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.BottomSheet.BottomSheetDialog.
using Android.Content;
using AndroidX.AppCompat.App;

namespace Google.Android.Material.BottomSheet;

public class BottomSheetDialog : AppCompatDialog
{
    private BottomSheetBehavior _behavior;

    public BottomSheetDialog(Context context)
        : base(context)
    {
    }

    public BottomSheetDialog(Context context, int theme)
        : base(context, theme)
    {
    }

    public BottomSheetBehavior Behavior => _behavior ??= new BottomSheetBehavior();
}
