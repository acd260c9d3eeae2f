/*
 * Recognizes fish species in a photo by preparing a resized, size-capped JPEG copy, uploading it
 * through the recognizer service and then asking for the species found in the uploaded file.
 * GetFishSpeciesInPhoto keeps one TaskCompletionSource per photo id, so repeated callers share a
 * pending or finished result, and a faulted or canceled entry is replaced. The work runs on the
 * thread pool. GetFishSpeciesInPhotoImpl gets the bytes and MD5 hash from CreateMediaForUpload,
 * then fetches and stores a token, requests an upload URL, posts the file and requests species,
 * retrying that whole sequence once.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Fishial;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Post;
using RenvaRex.Core.Utilities.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using RenvaRex.Core.Services.MediaUploader;

namespace RenvaRex.Core.Utilities.Posts
{
    public class FishRecognizer : IFishRecognizer
    {
        private readonly IFishRecognizerService _fishRecognizerService;
        private readonly IMediaDownloader _mediaDownloader;
        private readonly IMediaLibrary _mediaLibrary;
        private readonly IFileSystem _fileSystem;
        private readonly IFishialTokenStorage _fishialTokenStorage;

        /// <summary>
        /// Keyed by photo id. Nothing here removes entries, so a successful result is served from
        /// this cache for the lifetime of the instance.
        /// </summary>
        private Dictionary<string, TaskCompletionSource<FishSpeciesRecognitionResult>> _tcsDictionary;

        public FishRecognizer(IFishRecognizerService fishRecognizerService,
            IMediaDownloader mediaDownloader,
            IMediaLibrary mediaLibrary,
            IFileSystem fileSystem,
            IFishialTokenStorage fishialTokenStorage)
        {
            _fishRecognizerService = fishRecognizerService;
            _mediaDownloader = mediaDownloader;
            _mediaLibrary = mediaLibrary;
            _fileSystem = fileSystem;
            _fishialTokenStorage = fishialTokenStorage;
            _tcsDictionary = new Dictionary<string, TaskCompletionSource<FishSpeciesRecognitionResult>>();
        }

        public Task<FishSpeciesRecognitionResult> GetFishSpeciesInPhoto(Media photo, CancellationToken cancellationToken)
        {
            // A pending or successfully completed task is reused. A faulted or canceled one falls
            // through, and the new attempt overwrites its entry.
            if (_tcsDictionary.TryGetValue(photo.Id, out var result) && !result.Task.IsFaulted && !result.Task.IsCanceled)
            {
                return result.Task;
            }

            var tcs = new TaskCompletionSource<FishSpeciesRecognitionResult>();
            // The entry is registered before the background work starts, so a second call for the
            // same id during recognition gets this same task.
            _tcsDictionary[photo.Id] = tcs;
            // This task is not awaited. The caller sees the outcome only through tcs.Task, and the
            // catch below routes any exception into it.
            Task.Run(async () =>
            {
                try
                {
                    var fishSpeciesRecognitionResult = await GetFishSpeciesInPhotoImpl(photo, cancellationToken);

                    tcs.SetResult(fishSpeciesRecognitionResult);
                }
                catch (Exception exc)
                {
                    tcs.SetException(exc);
                }
            });
            return tcs.Task;
        }

        private async Task<FishSpeciesRecognitionResult> GetFishSpeciesInPhotoImpl(Media photo, CancellationToken cancellationToken)
        {
            // The cache file name and the upload name both come from the photo id, so id "abc"
            // gives "abc.jpg".
            var fileName = photo.Id + ".jpg";
            var (bytes, bytesHash) = await CreateMediaForUpload(photo, fileName, cancellationToken);
            // The Base64 form of the 16-byte MD5 digest goes with the upload-URL request, and the
            // raw digest goes with PostFile.
            var hash = Convert.ToBase64String(bytesHash);


            // Two attempts are allowed in all. The first failure sets isRetry and loops, and the
            // second rethrows with its original stack.
            var isRetry = false;
            while (true)
            {
                try
                {
                    // A token is fetched on every attempt, so a retry starts again from a fresh
                    // token.
                    var accessToken = await _fishRecognizerService.GetAccessToken("YOUR_FISHIAL_CLIENT_ID", "YOUR_FISHIAL_CLIENT_SECRET", cancellationToken);

                    _fishialTokenStorage.SetAccessToken(accessToken);
                    var uploadResult = await _fishRecognizerService.GetUploadUrl(fileName, bytes.Length, hash, cancellationToken);

                    // The upload goes to the direct URL from the previous step, and the SignedId
                    // from that same result names the file when species are requested.
                    await _fishRecognizerService.PostFile(new Uri(uploadResult.DirectUpload.Url), fileName, bytes, bytesHash, cancellationToken);

                    return await _fishRecognizerService.GetSpeciesInPhoto(uploadResult.SignedId, cancellationToken);
                }
                catch
                {
                    if (isRetry)
                    {
                        throw;
                    }

                    isRetry = true;
                }
            }
        }

        private async Task<(byte[] fileContent, byte[] hash)> CreateMediaForUpload(Media photo, string fileName, CancellationToken cancellationToken)
        {
            var savePath = Path.Combine(_fileSystem.CachePath, fileName);
            var oneMegabyte = 1024 * 1024;
            // A photo without a local image item is downloaded as temporary media first. Otherwise
            // the photo is used as it is.
            var imagePhoto = photo?.LocalImageItem == null ? await _mediaDownloader.DownloadAsTemporaryMedia(photo) : photo;
            // The copy is capped at 720 pixels wide and 1,048,576 bytes, and it is saved under the
            // cache path with the id-based name.
            using (var stream = await _mediaLibrary.SaveMediaForUploadAsync(imagePhoto, MediaTypes.Photo, savePath, maxWidth: 720, maxBytesSize: oneMegabyte, cancellationToken))
            {
                byte[] hash;

                using (var md5 = MD5.Create())
                {
                    hash = md5.ComputeHash(stream);
                }

                // Hashing reads the stream to its end, so it must be rewound here or the copy
                // would be empty. This relies on the returned stream being seekable.
                stream.Position = 0;
                using (var memStream = new MemoryStream())
                {
                    stream.CopyTo(memStream);

                    return (memStream.ToArray(), hash);
                }
            }
        }

        /// <summary>
        /// Sends "Disagree" feedback for one polygon of a recognition. A token is fetched and
        /// stored first, and there is no retry.
        /// </summary>
        public async Task FishRecognitionDisagreeFeedback(string feedbackId, string scientificName, string polygonId, CancellationToken cancellationToken)
        {
            var accessToken = await _fishRecognizerService.GetAccessToken("YOUR_FISHIAL_CLIENT_ID", "YOUR_FISHIAL_CLIENT_SECRET", cancellationToken);

            _fishialTokenStorage.SetAccessToken(accessToken);
            await _fishRecognizerService.FishRecognitionFeedback(feedbackId, scientificName, "Disagree", polygonId, cancellationToken);
        }
    }
}
