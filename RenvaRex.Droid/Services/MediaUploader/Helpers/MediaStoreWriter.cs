/*
 * Registers a local photo or video file in the shared MediaStore and returns the new row's URI, or
 * null when the insert fails. Below API 29 the row just points at the existing file through its
 * Data column. From API 29 a pending row is inserted through CreateMediaUri, the file's bytes are
 * copied into it, and the row is then published.
 */
using Android.Content;
using Android.OS;
using Android.Provider;
using RenvaRex.Core.Enums;
using Java.IO;
using File = Java.IO.File;

using MediaUri = Android.Net.Uri;
using AppApplication = Android.App.Application;
using Java.Lang;
using static Android.Provider.MediaStore;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public class MediaStoreWriter
    {
        public static MediaUri SaveToMediaStore(string path, MediaTypes mediaType)
        {
            MediaUri uri;

            var sourceFile = new File(path);

            var dateTaken = JavaSystem.CurrentTimeMillis();
            // MediaStore keeps DateTaken in milliseconds but DateModified and DateAdded in
            // seconds, so 1,700,000,000,123 ms becomes 1,700,000,000.
            var dateLastModified = dateTaken / 1000;

            var contentValues = new ContentValues();
            // Only Video maps to video/mp4; every other media type is written as image/jpeg.
            contentValues.Put(MediaColumns.MimeType, mediaType == MediaTypes.Video ? "video/mp4" : "image/jpeg");
            contentValues.Put(MediaColumns.DateTaken, dateTaken);
            contentValues.Put(MediaColumns.DateModified, dateLastModified);
            contentValues.Put(MediaColumns.DateAdded, dateLastModified);
            contentValues.Put(MediaColumns.Size, sourceFile.Length());

            if ((int)Build.VERSION.SdkInt < 29)
            {
                contentValues.Put(MediaColumns.Data, path);
                MediaUri mediaUri = mediaType == MediaTypes.Video ?
                    MediaStore.Video.Media.ExternalContentUri :
                    MediaStore.Images.Media.ExternalContentUri;
                uri = AppApplication.Context.ContentResolver.Insert(mediaUri, contentValues);
            }
            else
            {
                // IsPending keeps the row hidden from other apps until the copy below finishes.
                contentValues.Put(MediaColumns.IsPending, 1);
                // The new row is made from the values prepared above.
                uri = CreateMediaUri(mediaType, contentValues);

                if (uri != null)
                {
                    using (var parcelFileDescriptor = AppApplication.Context.ContentResolver.OpenFileDescriptor(uri, "w"))
                    using (var outputStream = new ParcelFileDescriptor.AutoCloseOutputStream(parcelFileDescriptor))
                    using (var inputStream = new FileInputStream(sourceFile))
                    {
                        // Copies in 64 KiB chunks; Read returns -1 at end of file, which ends the
                        // loop.
                        byte[] buf = new byte[65536];
                        int len;
                        while ((len = inputStream.Read(buf)) > 0)
                            outputStream.Write(buf, 0, len);
                    }

                    var publishValues = new ContentValues();
                    // Clearing IsPending publishes the finished item; if the copy throws, this
                    // update is skipped and the row stays pending.
                    publishValues.Put(MediaColumns.IsPending, 0);
                    AppApplication.Context.ContentResolver.Update(uri, publishValues, null, null);
                }
            }

            return uri;
        }

        private static MediaUri CreateMediaUri(MediaTypes type, ContentValues contentValues)
        {
            var resolver = AppApplication.Context.ContentResolver;
            var mediaUri = type == MediaTypes.Photo ? MediaStore.Images.Media.ExternalContentUri : MediaStore.Video.Media.ExternalContentUri;
            return resolver.Insert(mediaUri, contentValues);
        }
    }
}
