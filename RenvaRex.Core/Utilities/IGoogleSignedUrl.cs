/*
 * Signs a URL with a given key string and exposes the Maps API key.
 */
namespace RenvaRex.Core.Utilities
{
    public interface IGoogleSignedUrl
    {
        string Sign(string url, string keyString);

        string MapApiKey { get; }
    }
}
