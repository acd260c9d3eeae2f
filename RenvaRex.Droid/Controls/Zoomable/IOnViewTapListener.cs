/*
 * Called with the tapped view and the x and y coordinates of the tap.
 */
using Android.Views;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnViewTapListener
    {
        void OnViewTap(View view, float x, float y);
    }
}
