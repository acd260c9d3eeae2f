/*
 * Called with the ImageView when a tap lands outside the photo.
 */
using Android.Widget;

namespace RenvaRex.Droid.Controls.Zoomable
{
    public interface IOnOutsidePhotoTapListener
    {
        void OnOutsidePhotoTap(ImageView imageView);
    }
}
