namespace RenvaRex.Core.Models.Fishial.Api;

/// <summary>
/// Body of the upload request: describes the photo before its bytes are sent.
/// </summary>
public class UrlResolvePayload
{
    public UrlResolvePayloadBlob Blob { get; set; }
}
