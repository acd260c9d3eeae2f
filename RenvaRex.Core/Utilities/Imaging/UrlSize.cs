namespace RenvaRex.Core.Utilities.Imaging
{
    /// <summary>
    /// An image address and the width in pixels it was asked at; Size is null when the address
    /// gives the original size.
    /// </summary>
    public record struct UrlSize(string Url, int? Size);
}
