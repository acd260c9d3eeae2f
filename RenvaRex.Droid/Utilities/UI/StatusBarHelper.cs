/*
 * Makes the activity's status bar transparent, with content drawn behind it, and later restores
 * it. Enabling saves the current color and system UI flags. Disabling reapplies them and does
 * nothing if nothing was saved. Each enable overwrites the saved values, so calling it twice in a
 * row saves the already transparent state. Everything is skipped below API 21.
 */
using Android.Graphics;
using Android.Views;

namespace RenvaRex.Droid.Utilities.UI
{
    public class StatusBarHelper
    {
        /// <summary>
        /// Both stay null until the first transparent call, and restoring needs both.
        /// </summary>
        private Color? _statusBarDefaultColor;
        private StatusBarVisibility? _statusBarDefaultSystemUiVisibility;

        public void SetStatusBarTransparent(global::Android.App.Activity context, bool transparent)
        {
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
            {
                if (transparent)
                {
                    _statusBarDefaultSystemUiVisibility = context.Window.DecorView.SystemUiVisibility;
                    _statusBarDefaultColor = new Color(context.Window.StatusBarColor);

                    int systemUiVisibilityFlags = (int)context.Window.DecorView.SystemUiVisibility;
                    // OR sets these bits; if a flag is already on, it stays on.
                    systemUiVisibilityFlags = systemUiVisibilityFlags | (int)SystemUiFlags.LayoutStable;
                    // LayoutStable and LayoutFullscreen let the content lay out under the status
                    // bar.
                    systemUiVisibilityFlags = systemUiVisibilityFlags | (int)SystemUiFlags.LayoutFullscreen;
                    context.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)systemUiVisibilityFlags;
                    context.Window.SetStatusBarColor(Color.Transparent);
                }
                else
                {
                    if (!_statusBarDefaultColor.HasValue || !_statusBarDefaultSystemUiVisibility.HasValue) return;

                    // The shifts and byte casts keep bits 16–23, 8–15 and 0–7, and alpha is
                    // dropped, so the rebuilt color is opaque. For example, 0x80FF8000 gives red
                    // 0xFF, green 0x80 and blue 0x00 at full alpha.
                    var red = (byte)((int)_statusBarDefaultColor.Value >> 16);
                    var green = (byte)((int)_statusBarDefaultColor.Value >> 8);
                    var blue = (byte)((int)_statusBarDefaultColor.Value);
                    var color = new Color(red, green, blue);
                    context.Window.DecorView.SystemUiVisibility = _statusBarDefaultSystemUiVisibility.Value;
                    context.Window.SetStatusBarColor(color);
                }
                // Asks the view tree to dispatch window insets again, so layouts pick up the
                // changed flags.
                context.Window.DecorView.RequestApplyInsets();
            }
        }
    }
}
