namespace RenvaRex.Core.Models.Fishial.Api;

/// <summary>
/// Name, size, MD5 checksum (Base64) and content type of the photo to upload.
/// </summary>
public class UrlResolvePayloadBlob
{
    public string Filename { get; set; }

    public string ContentType { get; set; }

    public long ByteSize { get; set; }

    public string Checksum { get; set; }
}
