/*
 * Platform editing that takes an original Media and returns a new one: videos with an optional
 * maximum duration, images with an AspectRatio. Neither call takes a cancellation token.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Core.Services.Imaging;

public interface IPlatformEditMediaService
{
    Task<Media> EditVideo(Media originalMedia, TimeSpan? maxDuration);

    Task<Media> EditImage(Media originalMedia, AspectRatio aspectRatio);
}
