// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.BottomSheet.BottomSheetBehavior.BottomSheetCallback.
using Android.Views;

namespace Google.Android.Material.BottomSheet;

public partial class BottomSheetBehavior
{
    public abstract class BottomSheetCallback : Java.Lang.Object
    {
        public abstract void OnSlide(View bottomSheet, float slideOffset);

        public abstract void OnStateChanged(View bottomSheet, int newState);
    }
}
