/*
 * Shows a bound media item in an ImageView by handing it to a MediaLoader that is built around
 * that view when the binding is created.
 */
using Android.Widget;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Utilities.Images;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class ImageViewSingleMediaTargetBinding : MvxTargetBinding<ImageView, Media>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        private MediaLoader _imageLoader;

        public ImageViewSingleMediaTargetBinding(ImageView target)
            : base(target)
        {
            _imageLoader = new MediaLoader.Builder().SetImageView(target).Create();
        }

        protected override void SetValue(Media value)
        {
            _imageLoader.Image = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            // The loader is cleared and dropped only on an explicit dispose; the null-conditional
            // covers a second Dispose after the field is already null.
            if (isDisposing)
            {
                _imageLoader?.Clear();
                _imageLoader = null;
            }
        }
    }
}
