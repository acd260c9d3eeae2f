/*
 * Platform camera capture that returns a Media for a photo, or for a video limited by maxDuration;
 * aliveToken cancels either call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.Imaging;

public interface IPlatformCameraService
{
    Task<Media> TakePhotoAsync(CancellationToken aliveToken);

    Task<Media> TakeVideoAsync(TimeSpan maxDuration, CancellationToken aliveToken);
}
