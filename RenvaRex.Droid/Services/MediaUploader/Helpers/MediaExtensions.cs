/*
 * Returns a URI to a media item's local image, downloading and saving the image first when no
 * local copy is recorded. The local item's IdOrPath is then parsed as the URI, which relies on the
 * download having set LocalImageItem.
 */
using Android.Graphics;
using Android.Provider;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities;
using System.Threading.Tasks;
using AppApplication = Android.App.Application;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public static class MediaExtensions
    {
        static LazyResolve<Core.Services.MediaUploader.IMediaDownloader> _mediaDownloader = new LazyResolve<Core.Services.MediaUploader.IMediaDownloader>();

        public static async Task<Android.Net.Uri> GetImageLocalUri(this Media media)
        {
            if (media.LocalImageItem == null)
            {
                await _mediaDownloader.Value.DownloadAndSaveImage(media);
            }

            return Android.Net.Uri.Parse(media.LocalImageItem.IdOrPath);
        }
    }
}
