/*
 * Shows a tinted, indeterminate ProgressBar as the action view of one menu item while IsLoading is
 * true, and removes it when IsLoading is false. Assigning MenuItem applies the current loading
 * state right away, so a menu that is recreated picks up an ongoing load. The IsLoading setter
 * only acts when the value actually changes and both the menu item and the context exist.
 * ProgressColor is read only when a new bar is built.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Utilities;
    public class LoadingMenuItemCoordinator
    {
        private Context _context;

        private bool _isLoading;

        private IMenuItem _menuItem;

        public IMenuItem MenuItem
        {
            get => _menuItem;

            set
            {
                _menuItem = value;
                // A newly assigned item, for example after the options menu is rebuilt, shows the
                // spinner at once if a load is already in progress.
                SetIsLoading();
            }
        }

        public bool IsLoading
        {
            get => _isLoading;

            set
            {
                // Skipping repeated values avoids building a new ProgressBar for each redundant
                // set.
                if (_isLoading == value)
                    return;

                _isLoading = value;

                if (MenuItem is null || _context is null)
                    return;

                SetIsLoading();
            }
        }

        /// <summary>
        /// Changing this color does not recolor a bar that is already showing. It takes effect the
        /// next time loading starts.
        /// </summary>
        public Color ProgressColor { get; set; } = Color.White;

        public LoadingMenuItemCoordinator(Context context)
        {
            _context = context;
        }

        public void SetIsLoading()
        {
            if (MenuItem is null)
                return;

            if (_isLoading)
            {
                var progressBar = new ProgressBar(_context);
                // The bar is sized at 48 by 30 dp, converted to pixels for the current display.
                progressBar.LayoutParameters = new ViewGroup.LayoutParams(48.Dp2Pixel(), 30.Dp2Pixel());

                if ((int)Build.VERSION.SdkInt >= 29) // Androidq required for BlendMode call
                {
                    progressBar.IndeterminateDrawable.SetColorFilter(new BlendModeColorFilter(ProgressColor,
                        BlendMode.SrcAtop));
                }
                else
                {
                    // Before API 29 the tint uses the older PorterDuff Multiply color filter.
                    progressBar.IndeterminateDrawable.SetColorFilter(ProgressColor, PorterDuff.Mode.Multiply);
                }

                MenuItem.SetActionView(progressBar);
            }
            else
            {
                // Clearing the action view restores the menu item's normal icon or title.
                MenuItem?.SetActionView(null);
            }
        }
    }
