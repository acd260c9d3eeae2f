/*
 * Called with the ImageView and the x and y values of a photo tap.
 */
using Android.Widget;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnPhotoTapListener
    {
        void OnPhotoTap(ImageView view, float x, float y);
    }
}
