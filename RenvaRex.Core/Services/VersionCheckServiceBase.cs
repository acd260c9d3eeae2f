using System;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using MvvmCross.Base;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Asks the web API whether a newer app version is out, at most once a day, and offers the
    /// update through the ask-for-update banner. Opening the store is platform work, so
    /// RedirectForUpdate is left to the platform class.
    /// </summary>
    public abstract class VersionCheckServiceBase : BaseRestApiService, IVersionCheckService
    {
        private const string LAST_VERSION_CHECK_KEY = "LastVersionCheck";
        private static readonly TimeSpan CheckInterval = TimeSpan.FromDays(1);

        protected readonly ILog _log;
        protected readonly IPreferences _preferences;
        protected readonly IBannerAskForUpdate _bannerAskForUpdate;
        protected readonly IBrandableCore _brandCore;
        protected readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher;

        /// <summary>
        /// Where the update is found, the brand's update link.
        /// </summary>
        protected string _updateUrl;

        protected VersionCheckServiceBase(ILog log, IPreferences preferences, IBannerAskForUpdate bannerAskForUpdate, IBrandableCore brandCore, INetworking networking,
            IRestApiService restApiService, IJsonService jsonService, IMvxMainThreadAsyncDispatcher mainThreadDispatcher)
            : base(networking, restApiService, jsonService)
        {
            _log = log;
            _preferences = preferences;
            _bannerAskForUpdate = bannerAskForUpdate;
            _brandCore = brandCore;
            _mainThreadDispatcher = mainThreadDispatcher;
            _updateUrl = brandCore?.UpdateUrl;

            if (_bannerAskForUpdate != null)
            {
                _bannerAskForUpdate.OnAskForUpdateOptionSelected += OnAskForUpdateOptionSelected;
            }
        }

        /// <summary>
        /// Version of the running app, sent to the server.
        /// </summary>
        protected virtual string CurrentVersion => AppInfo.Current.VersionString;

        /// <summary>
        /// True when online and the last check is a day old or more.
        /// </summary>
        public bool HasToCheck()
        {
            if (!_networking.IsInternetConnected)
            {
                return false;
            }

            var lastCheck = _preferences.GetLong(LAST_VERSION_CHECK_KEY, 0);
            return DateTimeOffset.UtcNow - DateTimeOffset.FromUnixTimeSeconds(lastCheck) >= CheckInterval;
        }

        public async Task<bool> ThereIsNewVersion()
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/versions/android/check?version={WebUtility.UrlEncode(CurrentVersion)}&brandId={_brandCore?.BrandId}";
            var (isNewVersion, _) = await _restApiService.Get<bool>(url, null, false);

            _preferences.SetLong(LAST_VERSION_CHECK_KEY, DateTimeOffset.UtcNow.ToUnixTimeSeconds());

            return isNewVersion;
        }

        /// <summary>
        /// Shows the ask-for-update banner; the user's answer comes back through its event.
        /// </summary>
        public void AskForUpdate()
        {
            if (_bannerAskForUpdate is IBanner banner)
            {
                _mainThreadDispatcher.ExecuteOnMainThreadAsync(banner.Show);
            }
        }

        public abstract void RedirectForUpdate();

        private void OnAskForUpdateOptionSelected(AskForUpdateOption option)
        {
            _log.TrackAction(nameof(VersionCheckServiceBase), "AskForUpdate", new() { { "Option", option.ToString() } });

            if (_bannerAskForUpdate is IBanner banner)
            {
                _mainThreadDispatcher.ExecuteOnMainThreadAsync(banner.Hide);
            }

            if (option == AskForUpdateOption.Yes)
            {
                RedirectForUpdate();
            }
        }
    }
}
