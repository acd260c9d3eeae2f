/*
 * Downloads a Media in three ways: as a temporary Media, saved as an image, or as a caller-chosen
 * reference type T.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.MediaUploader;

public interface IMediaDownloader
{
    Task<Media> DownloadAsTemporaryMedia(Media media);

    Task DownloadAndSaveImage(Media media);

    Task<T> DownloadImage<T>(Media media) where T : class;
}
