/*
 * Binds a pair of media item and placeholder to an ImageView through a MediaLoader created for
 * that view. A string placeholder is looked up as a drawable resource and set as the loader's
 * no-image placeholder before the media is assigned, so the placeholder is in place when the image
 * is set.
 */
using System.Runtime.CompilerServices;
using Android.Widget;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Utilities.Images;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class ImageViewSingleMediaPlaceholderTargetBinding : MvxTargetBinding<ImageView, (Media image, object placeholder)>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        private MediaLoader _imageLoader;

        public ImageViewSingleMediaPlaceholderTargetBinding(ImageView target)
			: base(target)
		{
            _imageLoader = new MediaLoader.Builder().SetImageView(target).Create();
		}

        protected override void SetValue((Media image, object placeholder) value)
        {
            // Placeholders of any other type, including null, leave whatever placeholder the
            // loader already had.
            if (value.placeholder is string placeholderName)
            {
                // Resolves the name against the drawable resources of the app's own package.
                int id = Target.Resources.GetIdentifier(placeholderName, "drawable", Target.Context.PackageName);
                new MediaLoader.Updater(_imageLoader)
                    .SetNoImagePlaceholder(id);
            }

            _imageLoader.Image = value.image;
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            _imageLoader?.Clear();
            _imageLoader = null;
        }
    }
}
