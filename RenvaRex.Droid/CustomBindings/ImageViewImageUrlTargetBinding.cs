/*
 * Loads an image from a bound URL into an ImageView through a MediaLoader built once around that
 * view; each new value replaces the loader's URL, and Dispose clears the loader before releasing
 * it.
 */
using Android.Widget;
using RenvaRex.Droid.Utilities.Images;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;
using Xamarin.Essentials;

namespace RenvaRex.Droid.CustomBindings
{
	public class ImageViewImageUrlTargetBinding : MvxTargetBinding<ImageView, string>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        private MediaLoader _imageLoader;

        public ImageViewImageUrlTargetBinding(ImageView target)
			: base(target)
		{
            // One loader per binding, tied to the target view for the binding's whole life.
            _imageLoader = new MediaLoader.Builder().SetImageView(target).Create();
		}

        protected override void SetValue(string value)
        {
            _imageLoader.ImageUrl = value;
        }

        protected override void Dispose(bool isDisposing)
        {            
            _imageLoader.Clear();
            _imageLoader = null;
            base.Dispose(isDisposing);
        }
    }
}
