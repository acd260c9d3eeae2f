/*
 * Sets an ImageView's image from a drawable resource id through AppCompatResources, which can
 * inflate vector and other compat drawables on older Android versions.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class FAImageViewCompatDrawableNameTargetBinding : MvxImageViewDrawableNameTargetBinding
	{
		public FAImageViewCompatDrawableNameTargetBinding(ImageView imageView) : base(imageView)
		{
		}

        protected override void SetImage(ImageView imageView, int id)
        {
            Drawable drawable = AndroidX.AppCompat.Content.Res.AppCompatResources.GetDrawable(imageView.Context, id);
            // If no drawable comes back, the view keeps its current image.
            if (drawable != null)
            {
                imageView.SetImageDrawable(drawable);
            }
        }
	}
}
