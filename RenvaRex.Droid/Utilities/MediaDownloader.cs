using System.IO;
using System.Threading.Tasks;
using Android.App;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Droid.Utilities;

public class MediaDownloader : IMediaDownloader
{
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IMediaSizeService _imageSizer;

    public MediaDownloader(IMediaSizeService imageSizer,
        IHttpClientFactory httpClientFactory)
    {
        _imageSizer = imageSizer;
        _httpClientFactory = httpClientFactory;
    }

    public async Task DownloadAndSaveImage(Media media)
    {
        // Only the URL from the sizing service is used here. The second value of the pair is
        // discarded.
        var (url, _) = _imageSizer.GetImageBestUrl(media);

        // A new GUID for each file keeps concurrent or repeated downloads from overwriting one
        // another in the cache.
        var fileName = $"{System.Guid.NewGuid()}.jpg";

        var filePath =
            Path.Combine(Application.Context.CacheDir.Path, fileName);

        // Each download gets a fresh native client, so its timeouts and WebException translation
        // apply. If the download fails, the exception propagates and LocalImageItem is left as it
        // was.
        using var responseStream = await _httpClientFactory.CreateNativeHttpClient().GetStreamAsync(url);
        using var outputStream = File.Create(filePath);
        await responseStream.CopyToAsync(outputStream);
        await outputStream.FlushAsync();

        media.LocalImageItem = new LocalMedia { IdOrPath = $"file://{filePath}", MimeType = "image/jpeg", Size = media.Size };
    }

    /// <summary>
    /// Downloads the image as DownloadAndSaveImage does, into a copy of the media, so the given
    /// media keeps no local file.
    /// </summary>
    public async Task<Media> DownloadAsTemporaryMedia(Media media)
    {
        var temporaryMedia = new Media { Id = media.Id, Type = media.Type, MediaUri = media.MediaUri, Size = media.Size };
        await DownloadAndSaveImage(temporaryMedia);
        return temporaryMedia;
    }

    /// <summary>
    /// Because T is a class, default(T) is null, so the task always completes with null.
    /// </summary>
    public Task<T> DownloadImage<T>(Media media) where T : class => Task.FromResult(default(T));
}
