/*
 * Sends the user to the store's review page by giving the browser navigation service the brandable
 * core's review URL, with the flag set to true.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Opens the app's review page of the store outside the app.
    /// </summary>
    public class RateUs : IRateUs
    {
        private readonly IBrandableCore _brandableCore;
        private readonly IBrowserNavigationService _browserNavigationService;

        public RateUs(IBrandableCore brandableCore, IBrowserNavigationService browserNavigationService)
        {
            _brandableCore = brandableCore;
            _browserNavigationService = browserNavigationService;
        }

        /// <summary>
        /// The URL is read on every call rather than stored when the service is constructed.
        /// </summary>
        public void GoToReviewPage() => _browserNavigationService.Navigate(_brandableCore.StoreAppReviewUrl, true);
    }
}
