/*
 * Covers species recognition: getting a token from a client id and secret, asking for an upload
 * URL by file name, length and hash, posting the file, reading species by signing id, and sending
 * feedback per polygon.
 */
using RenvaRex.Core.Models.Fishial;

namespace RenvaRex.Core.Services.Post;

public interface IFishRecognizerService
{
    Task<string> GetAccessToken(string clientId, string secret, CancellationToken cancellationToken);

    Task<UrlResolveResult> GetUploadUrl(
        string fileName,
        long contentLength,
        string hash,
        CancellationToken cancellationToken);

    /// <summary>
    /// Takes the hash as raw bytes, while GetUploadUrl takes it as a string.
    /// </summary>
    Task PostFile(Uri uri, string fileName, byte[] bytes, byte[] hash, CancellationToken cancellationToken);

    Task<FishSpeciesRecognitionResult> GetSpeciesInPhoto(string signingId, CancellationToken cancellationToken);

    Task FishRecognitionFeedback(
        string id,
        string scientificName,
        string feedbackType,
        string polygonId,
        CancellationToken cancellationToken);
}
