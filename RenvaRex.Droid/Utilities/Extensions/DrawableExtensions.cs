/*
 * Turns drawables into bitmaps. A bitmap drawable hands back its existing bitmap, a vector
 * drawable is drawn onto a new bitmap, and any other type throws. The overload that takes a
 * resource ID loads the drawable through AppCompatResources first.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.AppCompat.Content.Res;
using AndroidX.VectorDrawable.Graphics.Drawable;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class DrawableExtensions
    {
        #region Public Static Methods

        public static Bitmap GetBitmapFromDrawable(this Drawable drawable, int? width = null, int? height = null)
        {
            switch (drawable)
            {
                // Any width and height passed in are ignored here; the drawable's own bitmap is
                // returned.
                case BitmapDrawable bitmapDrawable:
                    return bitmapDrawable.Bitmap;
                case VectorDrawableCompat _:
                case VectorDrawable _:
                    {
                        // A missing width or height falls back to the drawable's intrinsic size,
                        // and the bitmap uses 32-bit ARGB.
                        var bitmap = Bitmap.CreateBitmap(width ?? drawable.IntrinsicWidth, height ?? drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
                        var canvas = new Canvas(bitmap);
                        // The bounds cover the whole canvas, so the vector scales to the requested
                        // size. After drawing, the canvas is detached from the bitmap.
                        drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
                        drawable.Draw(canvas);
                        canvas.SetBitmap(null);
                        return bitmap;
                    }
                default:
                    // Types that are neither bitmap nor vector drawables, such as colour
                    // drawables, end up here.
                    throw new InvalidOperationException("unsupported drawable type");
            }
        }

        public static Bitmap GetBitmapFromDrawable(Context context, int drawableId, int? width = null, int? height = null)
        {
            return AppCompatResources.GetDrawable(context, drawableId).GetBitmapFromDrawable(width, height);
        }

        #endregion
    }
}
