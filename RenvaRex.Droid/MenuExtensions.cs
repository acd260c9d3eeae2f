/*
 * Extension helpers that tint menu icons with a color resource, resolved through the application
 * context, either for one item or for every item of a menu just inflated from a resource.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;

namespace RenvaRex.Droid
{
    public static class MenuExtensions
    {
        public static IMenuItem SetIconWithTint(this IMenuItem menuItem, int tint, Drawable icon)
        {
            DrawableCompat.SetTint (icon, ContextCompat.GetColor (Application.Context, tint));
            menuItem.SetIcon (icon);
            return menuItem;
        }

        public static void InflateWithTint (this MenuInflater inflater, int tint, int menuRes, IMenu menu)
        {
            inflater.Inflate (menuRes, menu);

            // Visits each top-level item after inflation; items with no icon are skipped.
            for (int a = 0; a < menu.Size (); a++) {
                var item = menu.GetItem (a);

                if (item.Icon != null) {
                    DrawableCompat.SetTint (item.Icon, ContextCompat.GetColor (Application.Context, tint));
                    item.SetIcon (item.Icon);
                }
            }
        }
    }
}
