/*
 * Uploads one outbox item with cancellation, and reports progress through an optional float
 * callback and an HttpProgressEventArgs event.
 */
using RenvaRex.Core.Models.Outbox;
using System.Net.Http.Handlers;

namespace RenvaRex.Core.Services.MediaUploader;

public interface IMediaUploader
{
    Task Upload(MediaOutboxItem media, CancellationToken cancellationToken, Action<float>? progressCallback = null);

    event EventHandler<HttpProgressEventArgs> UploadProgress;
}
