/*
 * Talks to an external fish recognition API by reusing RestApiService's request methods and
 * overriding three of its hooks: no X headers, a per-call content type, and an access token taken
 * from the injected token storage. GetAccessToken exchanges a client id and secret for a token.
 * GetUploadUrl registers a file's name, size and checksum, PostFile PUTs bytes to a given URI,
 * GetSpeciesInPhoto fetches a recognition result by signing id, and FishRecognitionFeedback posts
 * a correction. PostFile alone bypasses the inherited methods and sends its request with a client
 * from IHttpClientFactory.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Fishial;
using RenvaRex.Core.Models.Fishial.Api;
using RenvaRex.Core.Models.Posts;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Auth;
using RenvaRex.Core.Utilities.Posts;
using System;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net.Http.Json;
using System.Net.Http;
using MvvmCross;
using RenvaRex.Core.Services.Util;
using System.Threading;

namespace RenvaRex.Core.Services.Post;

public class FishRecognizerService : RestApiService, IFishRecognizerService
{
    private readonly IFishialTokenStorage _fishialTokenStorage;
    private readonly IHttpClientFactory _httpClientFactory;

    /// <summary>
    /// Content type override read by GetContentType, where null means the base choice is used; only
    /// FishRecognitionFeedback sets it, and only for the length of that call.
    /// </summary>
    private string _contentTypeToBeUsed;

    public FishRecognizerService(
        ITokenService tokenService,
        HttpClient defaultHttpClient,
        IHttpClientFactory httpClientFactory,
        ILog loggerService,
        IRequestFactory requestFactory,
        IJsonService jsonService,
        IAuthenticationMonitor authenticationMonitor,
        IFishialTokenStorage fishialTokenStorage)
        : base(tokenService, defaultHttpClient, loggerService, requestFactory, jsonService, authenticationMonitor)
    {
        _fishialTokenStorage = fishialTokenStorage;
        _httpClientFactory = httpClientFactory;
    }

    public async Task<string> GetAccessToken(string clientId, string secret, CancellationToken cancellationToken)
    {
        var url = $"https://api-users.fishial.ai/v1/auth/token";
        var payload = new AuthPayload()
        {
            ClientId = clientId,
            ClientSecret = secret
        };

        // Passes false for the boolean flag that every other inherited call in this class passes
        // as true.
        var (response, _, _) = await Post<AuthResponse, AuthPayload>(url,
            payload,
            null,
            false,
            cancellationToken);


        // Only the AccessToken field of the response is returned.
        return response.AccessToken;
    }

    public async Task<UrlResolveResult> GetUploadUrl(string fileName, long contentLength, string hash, CancellationToken cancellationToken)
    {
        var url = "https://api.fishial.ai/v1/recognition/upload";

        // The blob's content type is fixed to image/jpeg whatever the file name or bytes.
        var payload = new UrlResolvePayload
        {
            Blob = new UrlResolvePayloadBlob()
            {
                ByteSize = contentLength,
                Checksum = hash,
                ContentType = "image/jpeg",
                Filename = fileName
            }
        };

        var (response, _, _) = await Post<UrlResolveResult, UrlResolvePayload>(url,
            payload,
            null,
            true,
            cancellationToken);

        return response;
    }

    public async Task<FishSpeciesRecognitionResult> GetSpeciesInPhoto(string signingId, CancellationToken cancellationToken)
    {
        string url = $"https://api.fishial.ai/v1/recognition/image?q={signingId}";

        var (response, _, _) = await Get<FishSpeciesRecognitionResult>(url, null, true, cancellationToken);

        return response;
    }

    public async Task PostFile(
        Uri uri,
        string fileName,
        byte[] bytes,
        byte[] hash,
        CancellationToken cancellationToken)
    {
        // The request is sent directly rather than through the inherited Get or Post methods, so
        // the overridden hooks play no part in it.
        var httpClient = _httpClientFactory.CreateManagedHttpClient();

        var content = new ByteArrayContent(bytes);
        
        // Both FileName and FileNameStar carry the name, so the header states it in both the plain
        // and the extended filename form.
        content.Headers.ContentDisposition = new ContentDispositionHeaderValue("inline")
        {
            FileName = fileName,
            FileNameStar = fileName
        };
        // ContentMD5 takes raw digest bytes, and HttpClient writes them base64-encoded into the
        // Content-MD5 header.
        content.Headers.ContentMD5 = hash;

        var request = new HttpRequestMessage(HttpMethod.Put, uri);
        request.Content = content;

        using (var responseMessage = await httpClient.SendAsync(request, cancellationToken))
        {
            // The response body is read and discarded, and nothing is returned to the caller.
            await responseMessage.Content.ReadAsStringAsync();
        }
    }

    public async Task FishRecognitionFeedback(string id, string name, string feedbackType, string polygonId, 
        CancellationToken cancellationToken)
    {
        try
        {
            // Set before Post so that GetContentType returns the JSON:API media type for this
            // request.
            _contentTypeToBeUsed = "application/vnd.api+json";
        
            var url = $"https://api.fishial.ai/v1/ai-feedbacks/{id}/entries";
        
            var payload = new AIFeedbackPayload()
            {
                Data = new AIFeedbackPayloadData()
                {
                    Type = "ai-feedback-entries",
                    Attributes = new AIFeedbackPayloadDataAttributes()
                    {
                        SuggestedName = name,
                        PolygonId = polygonId,
                        FeedbackType = feedbackType,
                    }
                }
            };
        
            await Post<AIFeedbackPayload, object>(url,
                payload,
                null,
                true,
                cancellationToken);
        }
        finally
        {
            // Cleared in finally so that later requests, including those after a failed or
            // cancelled post, go back to the base content type.
            _contentTypeToBeUsed = null;
        }
    }

    /// <summary>
    /// Answers the base ShouldAddXHeaders check with false for every request this service sends.
    /// </summary>
    protected override bool ShouldAddXHeaders()
    {
        return false;
    }

    protected override string GetContentType(string content)
    {
        // A null or empty override falls back to the base class's choice for this content.
        if (string.IsNullOrEmpty(_contentTypeToBeUsed))
        {
            return base.GetContentType(content);
        }

        return _contentTypeToBeUsed;
    }

    protected override string GetStoredToken()
    {
        // The token comes from the injected token storage; the ITokenService passed to the base
        // constructor is not consulted here.
        return _fishialTokenStorage.GetAccessToken();
    }
}
