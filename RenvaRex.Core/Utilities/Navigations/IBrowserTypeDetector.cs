/*
 * Decides from a URI string whether it opens in an external or an embedded browser.
 */
namespace RenvaRex.Core.Utilities.Navigations;

public interface IBrowserTypeDetector
{
    BrowserType Detect(string uriString);
}
