/*
 * Supplies a view's outline as a rounded rectangle spanning the view's full width and height,
 * using a corner radius fixed when the provider is constructed.
 */
using Android.Graphics;
using Android.Views;
using Java.Lang;

namespace RenvaRex.Droid.Utilities.Outlines
{
    class RoundedOutlineProvider : ViewOutlineProvider
    {
        private float _cornerRadius;

        public RoundedOutlineProvider(float cornerRadius)
        {
            _cornerRadius = cornerRadius;
        }

        public override void GetOutline(View view, Outline outline)
        {
            if (outline != null)
            {
                outline.SetRoundRect(new Rect(0, 0, view.Width, view.Height), _cornerRadius);
            }
        }
    }
}
