/*
 * Reads EXIF orientation, date, GPS and stored dimensions from a local image, and measures a
 * bitmap's displayed width and height. GetBitmapSize parses the path as a URI and fetches EXIF
 * through the URI overload of GetExifData. It then decodes only the image bounds, swapping them
 * when the orientation turns the picture a quarter turn. All GetExifData overloads end in
 * ExtractExifData: content media URIs are read as streams, other URIs as files through their path,
 * and strings are parsed into URIs first.
 */
using Android.Graphics;
using Android.OS;
using Android.Provider;
using AndroidX.ExifInterface.Media;
using RenvaRex.Core;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Droid.Utilities.Extensions;
using Java.IO;
using System;
using System.Collections.Generic;
using System.IO;
using File = Java.IO.File;
using AppApplication = Android.App.Application;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public static class BitmapMetadataLoader
    {
        /// <summary>
        /// Orientation facts and basic metadata read from one image's EXIF; an instance with every
        /// property at its default is what ExtractExifData returns when reading fails.
        /// </summary>
        public class ExifData : IAndroidMediaMetadata
        {
            public bool IsWidthAndHeightInverted { get; set; }
            public bool IsMirrored { get; set; }
            /// <summary>
            /// Signed rotation in degrees derived from the orientation tag: 0, 180, 90 or -90.
            /// </summary>
            public int OrientationDegress { get; set; }
            /// <summary>
            /// Raw EXIF orientation tag value, or 0 when the tag is missing or not a number.
            /// </summary>
            public int OrientationIndex { get; set; }

            public DateTime? Created { get; set; }
            public Coordinate Location { get; set; }

            /// <summary>
            /// Dimensions as stored in the EXIF tags, 0 when absent, and not swapped for
            /// orientation.
            /// </summary>
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public static MediaSize GetBitmapSize(string path, string albumName, string mimeType)
        {
            // The measuring runs inside the delegate handed to MediaSize rather than in this
            // method's own body, so failures surface there and are caught below.
            return new MediaSize(() => {
                try
                {
                    var pathAsUri = Android.Net.Uri.Parse(path);
                    var exifData = GetExifData(pathAsUri);

                    using (var stream = LocalMediaResolver.OpenStream(pathAsUri))
                    {
                        var options = new BitmapFactory.Options()
                        {
                            InJustDecodeBounds = true // You don't need the image, just the bounds
                        };
                        // With InJustDecodeBounds set, only OutWidth and OutHeight are filled in
                        // from the header and no pixel data is decoded.
                        using (var bitmap = BitmapFactory.DecodeStream(stream, new Rect(), options))
                        {
                            // For a quarter-turned image the raw bounds are swapped: a 4000x3000
                            // image with orientation Rotate90 reports Width 3000, Height 4000.
                            return !exifData.IsWidthAndHeightInverted
                                ? new MediaSize() { Width = options.OutWidth, Height = options.OutHeight }
                                : new MediaSize() { Width = options.OutHeight, Height = options.OutWidth };
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged with the mime type, path and album as context, and the
                    // caller still gets a size back.
                    RenvaRexLogger.Instance.Exception(ex,
                        new Dictionary<string, string>
                        {
                            ["MimeType"] = mimeType,
                            ["IdOrPath"] = path,
                            ["Album"] = albumName
                        });
                    // Fixed fallback size used when the URI, EXIF or bounds cannot be read.
                    return new MediaSize() { Width = 1200, Height = 1200 };
                }
            }
            );
        }

        public static ExifData GetExifData(string path)
        {
            var pathAsUri = Android.Net.Uri.Parse(path);
            return GetExifData(pathAsUri);
        }

        public static ExifData GetExifData(Android.Net.Uri pathToUse)
        {
            ExifData imageData;
            // Content media URIs must go through the resolver; anything else is treated as a
            // filesystem path taken from the URI's Path.
            if (pathToUse.IsContentMediaUri())
            {
                if ((int)Build.VERSION.SdkInt >= 29)
                {
                    // On API 29 and later this asks for the unredacted original, since the
                    // platform may otherwise strip location metadata from the returned stream.
                    pathToUse = MediaStore.SetRequireOriginal(pathToUse);
                }

                using (Stream stream = LocalMediaResolver.OpenStream(pathToUse))
                {
                    imageData = GetExifData(stream);
                }
            }
            else
            {
                using (Java.IO.File file = new Java.IO.File(pathToUse.Path))
                {
                    imageData = GetExifData(file);
                }
            }

            return imageData;
        }

        public static ExifData GetExifData(Stream stream)
        {
            // Rewinds so ExifInterface reads from the start; this needs a seekable stream.
            stream.Position = 0;
            using (ExifInterface exif = new ExifInterface(stream))
            {
                return ExtractExifData(exif);
            }
        }

        public static ExifData GetExifData(File file)
        {
            using (ExifInterface exif = new ExifInterface(file))
            {
                return ExtractExifData(exif);
            }
        }

        private static ExifData ExtractExifData(ExifInterface exif)
        {
            try
            {
                // A missing or non-numeric tag leaves orientation at 0, which falls to the default
                // branch of the switch and counts as neither mirrored nor swapped.
                int.TryParse(exif.GetAttribute(ExifInterface.TagOrientation), out var orientation);
                var sDate = exif.GetAttribute(ExifInterface.TagDatetime);
                // GetLatLong yields latitude at index 0 and longitude at index 1, or null when
                // there is no GPS data.
                var gpsLatLong = exif.GetLatLong();
                var imageWidth = (int)exif.GetAttributeInt(ExifInterface.TagImageWidth, 0);
                var imageLegnth = (int)exif.GetAttributeInt(ExifInterface.TagImageLength, 0);
                // The date string is only converted when the tag is present, so Created stays null
                // otherwise.
                var dateTime = sDate?.DateTimeFromEXIF();

                // Mirroring covers the four flipped orientations; Transpose and Transverse also
                // appear in the swap test because they combine a flip with a quarter turn.
                var isMirror = orientation == (int)ExifOrientation.FlipHorizontal ||
                               orientation == (int)ExifOrientation.Transverse ||
                               orientation == (int)ExifOrientation.FlipVertical ||
                               orientation == (int)ExifOrientation.Transpose;
                var isFlippedWH = orientation == (int)ExifOrientation.Rotate270 ||
                             orientation == (int)ExifOrientation.Rotate90 ||
                             orientation == (int)ExifOrientation.Transpose ||
                             orientation == (int)ExifOrientation.Transverse;
                int degr;
                // Orientations not listed here, such as FlipHorizontal and FlipVertical, take the
                // default branch and get 0 degrees.
                switch ((ExifOrientation)orientation)
                {
                    case ExifOrientation.Normal:
                    default:
                        degr = 0;
                        break;
                    case ExifOrientation.Undefined:
                        degr = 0;
                        break;
                    case ExifOrientation.Flip180:
                        degr = 180;
                        break;
                    case ExifOrientation.Rotate180:
                        degr = 180;
                        break;
                    case ExifOrientation.Transpose:
                        degr = 90;
                        break;
                    case ExifOrientation.Rotate90:
                        degr = 90;
                        break;
                    case ExifOrientation.Transverse:
                        degr = -90;
                        break;
                    case ExifOrientation.Rotate270:
                        degr = -90;
                        break;
                }

                return new ExifData()
                {
                    IsWidthAndHeightInverted = isFlippedWH,
                    IsMirrored = isMirror,
                    OrientationDegress = degr,
                    OrientationIndex = orientation,

                    Location = gpsLatLong == null ? null : new Coordinate { Latitude = gpsLatLong[0], Longitude = gpsLatLong[1] },
                    Created = dateTime,
                    Width = imageWidth,
                    Height = imageLegnth,
                };
            }
            catch
            {
                // Any exception while reading tags yields an ExifData with every property at its
                // default, so this method does not return null.
                return new ExifData()
                {

                };
            }
        }
    }
}
