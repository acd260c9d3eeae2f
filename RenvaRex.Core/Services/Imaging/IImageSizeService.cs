using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging
{
    /// <summary>
    /// Chooses image and video sizes from the connection and the measured download times.
    /// </summary>
    public interface IImageSizeService
    {
        (string uri, int? size)[] GetExpectedImageUrlForMedias(IEnumerable<Media> medias, int containerWidthPixels, int maximum);

        (string uri, int? size) GetCachedUrlAndSize(string uri, int mediaMaxWidth, Func<string, bool> isInCache);

        (T image, string uri, int? size) GetCachedImageAndSize<T>(string uri, int mediaMaxWidth, Func<string, T> getInCache) where T : class;

        (string uri, int? size) GetImageUriAndSizeForPlaceholder(string uri, bool containsCache, int mediaMaxWidth, params int[] widthsPixels);

        MediaSize GetMaximumSize(Media media);

        MediaSize GetIdealVideoResolution(Media media, int maximumSize);

        string GetBestImageUrl(Media media);

        /// <summary>
        /// Records how long an image of the given size took to download.
        /// </summary>
        void AddTime(int? size, long miliseconds);
    }
}
