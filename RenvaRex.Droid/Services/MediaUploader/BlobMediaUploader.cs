/*
 * Each call resolves the outbox item's local video or image, opens it through LocalMediaResolver
 * and posts it as the body of a single request whose URL is built from UploaderUrl, the resolved
 * blob container and the entity id and then passed through ApiUrls.Resolve. A
 * ProgressMessageHandler reports send progress to both the UploadProgress event and the optional
 * callback. The HttpClient, stream, request and response are created per call and disposed when it
 * ends. A non-success status ends the call with an exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Configuration;
using RenvaRex.Core.Models.Outbox;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Droid.Services.MediaUploader.Helpers;

namespace RenvaRex.Droid.Services.MediaUploader
{
    /// <summary>
    /// Uploads one outbox item: the picked file (a content URI or a file path) is read as it is and
    /// posted, with the signed-in user's token, to the uploader service's blob route of the item's
    /// container and entity. Send progress is reported as a fraction from 0 to 1.
    /// </summary>
    public class BlobMediaUploader : IMediaUploader
    {
        private const string UploaderUrl = "https://uploader.service.example/api/blobs/";

        private readonly IMediaBlobNameResolver _blobNameResolver;
        private readonly ITokenService _tokenService;

        public BlobMediaUploader(IMediaBlobNameResolver blobNameResolver, ITokenService tokenService)
        {
            _blobNameResolver = blobNameResolver;
            _tokenService = tokenService;
        }

        public event EventHandler<HttpProgressEventArgs> UploadProgress;

        public async Task Upload(MediaOutboxItem media, CancellationToken cancellationToken, Action<float> progressCallback = null)
        {
            var data = media.Data;
            // Only the item matching IsVideo is used; if that one is null the upload fails below,
            // even when the other kind is present.
            var local = data.SourceMedia.IsVideo ? data.SourceMedia.LocalVideoItem : data.SourceMedia.LocalImageItem;
            if (local == null)
            {
                throw new InvalidOperationException($"Media {data.SourceMedia.Id} has no local file to upload");
            }

            // A new handler per call means the progress subscription below dies with this upload,
            // so handlers never pile up across uploads.
            var progressHandler = new ProgressMessageHandler(new HttpClientHandler());
            progressHandler.HttpSendProgress += (sender, args) =>
            {
                UploadProgress?.Invoke(this, args);
                // ProgressPercentage is a whole percent, so 45 becomes 0.45f; dividing by 100f
                // keeps it from being integer division.
                progressCallback?.Invoke(args.ProgressPercentage / 100f);
            };

            using var client = new HttpClient(progressHandler);
            using var stream = await LocalMediaResolver.OpenStreamAsync(local.IdOrPath);
            var content = new StreamContent(stream);
            // A null MimeType falls back to the generic binary type so the header is always set.
            content.Headers.ContentType = new MediaTypeHeaderValue(local.MimeType ?? "application/octet-stream");

            // With a resolved container c and entity 42 the URL is UploaderUrl followed by "c/42".
            var url = $"{UploaderUrl}{_blobNameResolver.ResolveBlobContainer(data.BlobContainer)}/{data.EntityId}";
            using var request = new HttpRequestMessage(HttpMethod.Post, ApiUrls.Resolve(url)) { Content = content };
            // With no stored token the request is still sent, just without an Authorization
            // header.
            var token = _tokenService.GetStoredToken();
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }

            // The token cancels only the send; opening the stream above is not cancellable.
            using var response = await client.SendAsync(request, cancellationToken);
            response.EnsureSuccessStatusCode();
        }
    }
}
