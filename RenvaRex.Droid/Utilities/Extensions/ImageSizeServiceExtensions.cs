/*
 * Fills Glide's download cache ahead of time with images that lists are about to show. The public
 * overloads decide from the current position whether a prefetch is due and which items to take.
 * They then ask the image size service for (uri, size) pairs and pass them to PrefechImages, which
 * starts one Glide download for each non-blank URI. The sequences are lazy, so the service calls
 * run only while PrefechImages enumerates them.
 */
using Android.Content;
using Bumptech.Glide;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Droid.Utilities.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Droid.Utilities.Extensions
{
    public static class ImageSizeServiceExtensions
    {
        static void PrefechImages(Context context, IImageSizeService imageSizeService, IEnumerable<(string uri, int? size)> urisAndSizes)
        {
            foreach (var item in urisAndSizes.Where(c => !string.IsNullOrWhiteSpace(c.uri)))
            {
                var uri = item.uri;

                // Glide treats int.MinValue as its original-size marker, so each image is fetched
                // at full size. The returned future is not kept, so the download runs without
                // anyone waiting on it.
                Glide.With(context).DownloadOnly().Load(uri)
                    .Submit(int.MinValue, int.MinValue);
            }
        }

        public static void PrefetchGalleryItems(this IImageSizeService imageSizeService, Context context, IEnumerable<ISingleMedia> items)
        {
            if (items == null)
            {
                return;
            }

            // Requests images sized to a third of the screen width; for example, a 1080 px wide
            // screen gives 360.
            var imageWidth = context.Resources.DisplayMetrics.WidthPixels / 3; ;

            // Items with no FirstMedia are dropped before the service is asked for a URI.
            var urisAndSizes = items.Where(c => c.FirstMedia != null)
                .Select(c => imageSizeService.GetImageUriAndSizeForPlaceholder(c.FirstMedia.MediaUri, false, imageWidth));
            PrefechImages(context, imageSizeService, urisAndSizes);
        }


        public static void PrefetchGalleryItems(this IImageSizeService imageSizeService, Context context, IEnumerable<object> items, int currentItem, int batchCount = 6, int initialPrefechItem = 0)
        {
            // Prefetches only on batch boundaries. With batchCount 6 and initialPrefechItem 0, it
            // fires at items 0, 6, 12 and so on. At item 6 it skips 12 entries and takes the next
            // six ISingleMedia items after them. batchCount must not be zero, or the modulo
            // throws.
            if ((currentItem - initialPrefechItem) % batchCount == 0)
            {
                //Download the next 6
                imageSizeService.PrefetchGalleryItems(context, items.Skip(currentItem + batchCount)
                        .OfType<ISingleMedia>()
                        .Take(batchCount));
            }
        }

        public static void PrefetchImagesNewItems(this IImageSizeService imageSizeService, Context context, IEnumerable<IPrefetchable> items)
        {
            if (items == null)
            {
                return;
            }
            var width = context.Resources.DisplayMetrics.WidthPixels;
            // An item can yield several URIs, and SelectMany flattens them. The full screen width
            // is passed as both the width and height arguments.
            var urisAndSizes = items.SelectMany(c => imageSizeService.GetExpectedImageUrlForMedias(c?.GetMedias(), width, width));

            PrefechImages(context, imageSizeService, urisAndSizes);
        }



        public static void PrefetchImagesNewItems(this IImageSizeService imageSizeService, Context context, IEnumerable<object> items, int currentRow, int lastIndex)
        {
            if (currentRow >= lastIndex)
            {
                // Runs only once currentRow reaches lastIndex. It then looks four rows ahead: at
                // row 10 it prefetches item 14, if that item is IPrefetchable.
                imageSizeService.PrefetchImagesNewItems(context, items.Skip(currentRow + 4).Take(1).OfType<IPrefetchable>());
            }
        }
    }
}
