using System.Threading.Tasks;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using MvvmCross.Base;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Opens a URL in the app that handles it (the browser for web pages), on the main thread.
    /// This version has no in-app browser screen, so a URL opens outside the app whether or not
    /// that is forced.
    /// </summary>
    public class BrowserNavigationService : IBrowserNavigationService
    {
        private readonly ISharingPlugin _sharingPlugin;
        private readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher;

        public BrowserNavigationService(ISharingPlugin sharingPlugin, IMvxMainThreadAsyncDispatcher mainThreadDispatcher)
        {
            _sharingPlugin = sharingPlugin;
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public Task Navigate(string url, bool forceExternalBrowser = false)
        {
            return _mainThreadDispatcher.ExecuteOnMainThreadAsync(() => _sharingPlugin.OpenUrlAction(url), false);
        }
    }
}
