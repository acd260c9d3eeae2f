/*
 * Loads notification images as bitmaps through Glide, bridging Glide's callback target to a Task
 * by way of a TaskCompletionSource. For Giphy media the id is first resolved into a URL through
 * the Giphy service. A blank URL or a failed load yields a null bitmap instead of an exception.
 */
using System.Threading.Tasks;
using Android.Graphics;
using AndroidX.Core.App;
using Bumptech.Glide;
using Bumptech.Glide.Request.Target;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services.Imaging;
using Java.Lang;
using Object = Java.Lang.Object;
using MvvmCross;
using Platform = Android.OS.Build;

namespace RenvaRex.Droid.PushNotifications.Helpers
{
	public class NotificationsHelpers
	{
        public static Task<Bitmap> DownloadImageAsBitmapAsync(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return Task.FromResult<Bitmap>(null);
            }

            var tcs = new TaskCompletionSource<Bitmap>();
            // GenericTarget completes the task with the bitmap on success, or with null when the
            // load fails.
            Glide.With(Application.AppContext).AsBitmap().Load(url).Into(new GenericTarget<Bitmap>((bitmap => tcs.TrySetResult(bitmap))));
            return tcs.Task;
        }
		
		public static async Task<Bitmap> DownloadCommentMediaAsync(string idOrUrl, MediaTypes mediaTypes)
		{
			if (mediaTypes == MediaTypes.Giphy)
			{
				var giphy = await Mvx.IoCProvider.Resolve<IGiphyService>()?.GetGifByIdAsync(idOrUrl, System.Threading.CancellationToken.None);
				// The still image URL is preferred, with the animated URL as fallback. If neither
				// exists, the URL is null and the download returns null.
				idOrUrl = giphy?.Data?.GetStillGiphyUrl() ?? giphy?.Data?.GetGiphyUrl();
			}
			
			var bitmap = await DownloadImageAsBitmapAsync(idOrUrl);
			// On API 24 and below the bitmap is copied to ARGB_4444, which stores two bytes per
			// pixel.
			return Platform.VERSION.SdkInt <= Android.OS.BuildVersionCodes.N ? bitmap?.Copy(Bitmap.Config.Argb4444, false) : bitmap;
		}

		/// <summary>
		/// Passes Glide's results to a delegate. A resource that is not of type T arrives as null
		/// because of the as cast.
		/// </summary>
		public class GenericTarget<T> : CustomTarget where T : Object
		{
			private System.Action<T> _loaded;
			public GenericTarget(System.Action<T> loaded) : base()
			{
				_loaded = loaded;
			}

			public override void OnLoadCleared(Android.Graphics.Drawables.Drawable p0)
			{
			}

			public override void OnLoadFailed(Android.Graphics.Drawables.Drawable errorDrawable)
			{
				_loaded?.Invoke(default(T));
			}

			public override void OnResourceReady(Object resource, Bumptech.Glide.Request.Transition.ITransition transition)
			{
				_loaded?.Invoke(resource as T);
			}
		}
	}
}
