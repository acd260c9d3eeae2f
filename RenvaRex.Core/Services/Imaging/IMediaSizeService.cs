/*
 * Chooses image URLs and sizes for a Media from size limits, from the best available option, or
 * with the network limit taken into account. Load times come back in through TrackImageTime. Only
 * the Giphy URL lookup is asynchronous, and video resolution is capped by maximumSize.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging;

public interface IMediaSizeService
{
    IEnumerable<UrlSize> GetImageUrls(Media media, params int[] sizeLimits);

    UrlSize GetImageUrl(Media media, bool considerNetworkLimit, params int[] sizeLimits);

    void TrackImageTime(int? urlSize, long elapsedMilliseconds);

    UrlSize GetImageBestUrl(Media media);

    MediaSize GetImageBestSize(Media media);

    Task<string> GetGiphyUrlAsync(Media media, bool allowDownsampled);

    MediaSize GetVideoIdealResolution(Media media, int maximumSize);
}
