/*
 * Opens a URL asynchronously, with an optional flag that forces the external browser.
 */
namespace RenvaRex.Core.Services.Navigations;

public interface IBrowserNavigationService
{
    Task Navigate(string url, bool forceExternalBrowser = false);
}
