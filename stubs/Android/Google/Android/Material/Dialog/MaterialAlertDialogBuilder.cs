// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.Dialog.MaterialAlertDialogBuilder, an alert dialog builder.
using Android.Content;

namespace Google.Android.Material.Dialog;

public class MaterialAlertDialogBuilder : global::Android.App.AlertDialog.Builder
{
    public MaterialAlertDialogBuilder(Context context)
        : base(context)
    {
    }
}
