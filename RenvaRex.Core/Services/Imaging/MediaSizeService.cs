using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging;

/// <summary>
/// The size choices of IImageSizeService for whole media items: the size variant of an image
/// address within width limits (capped by the measured load times unless the network limit is
/// ignored), video resolutions, and the GIPHY rendition of a GIF.
/// </summary>
public class MediaSizeService : IMediaSizeService
{
    private const string GiphyMediaBase = "https://media.giphy.com/media/";

    private readonly IImageSizeService _imageSizeService;

    public MediaSizeService(IImageSizeService imageSizeService)
    {
        _imageSizeService = imageSizeService;
    }

    /// <summary>
    /// One address per size limit.
    /// </summary>
    public IEnumerable<UrlSize> GetImageUrls(Media media, params int[] sizeLimits)
    {
        return sizeLimits.Select(limit => GetImageUrl(media, true, limit)).ToList();
    }

    public UrlSize GetImageUrl(Media media, bool considerNetworkLimit, params int[] sizeLimits)
    {
        if (media?.Size == null)
        {
            return new UrlSize(media?.MediaUri, null);
        }

        var (uri, size) = _imageSizeService.GetImageUriAndSizeForPlaceholder(media.MediaUri, !considerNetworkLimit, media.Size.Width, sizeLimits);
        return new UrlSize(uri, size);
    }

    public void TrackImageTime(int? urlSize, long elapsedMilliseconds)
    {
        _imageSizeService.AddTime(urlSize, elapsedMilliseconds);
    }

    /// <summary>
    /// The largest variant the media has, whatever the load times.
    /// </summary>
    public UrlSize GetImageBestUrl(Media media)
    {
        return GetImageUrl(media, false);
    }

    public MediaSize GetImageBestSize(Media media)
    {
        return _imageSizeService.GetMaximumSize(media);
    }

    /// <summary>
    /// The GIF rendition of the GIPHY media named by the media's id; allowDownsampled picks the
    /// smaller downsampled rendition.
    /// </summary>
    public Task<string> GetGiphyUrlAsync(Media media, bool allowDownsampled)
    {
        if (string.IsNullOrEmpty(media?.Id))
        {
            return Task.FromResult(media?.MediaUri);
        }

        var rendition = allowDownsampled ? "200w_d.gif" : "giphy.gif";
        return Task.FromResult($"{GiphyMediaBase}{media.Id}/{rendition}");
    }

    public MediaSize GetVideoIdealResolution(Media media, int maximumSize)
    {
        return _imageSizeService.GetIdealVideoResolution(media, maximumSize);
    }
}
