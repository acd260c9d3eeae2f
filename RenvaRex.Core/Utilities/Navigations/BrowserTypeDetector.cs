namespace RenvaRex.Core.Utilities.Navigations;

/// <summary>
/// Web pages (http and https) open in the app's embedded browser; any other address (mail,
/// phone, store or app links) goes to the app the system picks for it, as does text that is no
/// address at all.
/// </summary>
public class BrowserTypeDetector : IBrowserTypeDetector
{
    public BrowserType Detect(string uriString)
    {
        if (Uri.TryCreate(uriString, UriKind.Absolute, out var uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            return BrowserType.Embedded;

        return BrowserType.External;
    }
}
