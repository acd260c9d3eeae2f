using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomSheet;
using RenvaRex.Core.Utilities.Menu;

namespace RenvaRex.Droid.Controls
{
    /// <summary>
    /// The bottom sheet of a BottomContextMenu: the menu's title, then one row per item. A tapped
    /// row closes the sheet and runs the item's action.
    /// </summary>
    public class BottomContextMenuSheetFragment : BottomSheetDialogFragment
    {
        public MenuArgs MenuArgs { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var layout = new LinearLayout(inflater.Context) { Orientation = Orientation.Vertical };

            if (!string.IsNullOrEmpty(MenuArgs?.Title))
            {
                layout.AddView(new TextView(inflater.Context) { Text = MenuArgs.Title });
            }

            foreach (var item in MenuArgs?.Items ?? new List<MenuItem>())
            {
                var row = new TextView(inflater.Context) { Text = item.Title, Clickable = true };
                row.Click += (sender, e) =>
                {
                    Dismiss();
                    item.Action?.Invoke();
                };
                layout.AddView(row);
            }

            return layout;
        }
    }
}
