/*
 * Opens local media as a readable stream, sending content URIs through the app's content resolver
 * and treating other URIs as file paths. It can also grab a single video frame at a time offset.
 * Both async methods run on the thread pool.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Stream = System.IO.Stream;
using Android.OS;
using Android.Provider;
using RenvaRex.Core;
using RenvaRex.Droid.Utilities.Extensions;
using Java.IO;
using AppApplication = Android.App.Application;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    /// <summary>
    /// Opens local media by URI string, either through the content resolver or straight from the
    /// file system.
    /// </summary>
    public static class LocalMediaResolver
    {
        public static Task<Stream> OpenStreamAsync(string path)
        {
            // Parsing happens on the caller's thread; only the open itself is moved to the
            // background.
            var uri = Android.Net.Uri.Parse(path);
            return Task.Run(() => OpenStream(uri));
        }

        public static Stream OpenStream(Android.Net.Uri uri)
        {
            // URIs that IsContentMediaUri accepts go through the resolver; anything else falls
            // through to the file-system branch.
            if (uri.IsContentMediaUri())
            {
                return AppApplication
                    .Context
                    .ContentResolver
                    .OpenInputStream(uri);
            }

            return new FileStream(Android.Net.Uri.Decode(uri.ToString().Replace("file://", "")), System.IO.FileMode.Open, System.IO.FileAccess.Read);
        }

        public static Task<Bitmap> GetThumbnail(string path, TimeSpan offset)
        {
            return Task.Run(() =>
            {
                // Declared outside the try so the finally block can release it even when
                // SetDataSource throws.
                MediaMetadataRetriever retriever = null;
                try
                {
                    var uri = Android.Net.Uri.Parse(path);
                    retriever = new MediaMetadataRetriever();
                    retriever.SetDataSource(AppApplication.Context, uri);
                    // GetFrameAtTime takes microseconds, so 1.5 s becomes 1,500,000. Failures are
                    // logged and give a null bitmap.
                    return retriever.GetFrameAtTime((long)(offset.TotalMilliseconds * 1000));
                }
                catch (Exception e)
                {
                    RenvaRexLogger.Instance.Exception(e);
                    return null;
                }
                finally
                {
                    retriever?.Release();
                }
            });
        }
    }
}
