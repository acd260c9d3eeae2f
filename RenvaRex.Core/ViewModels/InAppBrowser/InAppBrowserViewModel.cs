/*
 * View model for an in-app browser page that receives a URL on navigation, normalizes it, and
 * exposes commands to copy it, share it or open it in the device browser through injected
 * services. Prepare sets the URL, and ViewAppeared only warns when it is not an absolute URI. The
 * URL is saved under a single bundle key and read back from it, so the page can be rebuilt with
 * the same address.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.InAppBrowser
{
    public class InAppBrowserViewModel : BaseViewModel, IMvxViewModel<InAppBrowserViewModel.Parameters>
    {
        private const string BundleKey = "InAppBrowserViewModelBundleKey";

        public class Parameters
        {
            public string Url { get; set; }
        }

        #region Properties

        private string _launchUrl;
        public string LaunchUrl
        {
            get => _launchUrl;
            set => SetProperty(ref _launchUrl, value);
        }

        public IMvxCommand CopyUrlCommand { get; private set; }

        public IMvxCommand ShareCommand { get; }

        public IMvxCommand OpenInNativeBrowserCommand { get; }

        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        #endregion

        private readonly IClipboardService _clipboardService;
        private readonly ISharingPlugin _sharingPlugin;

        public InAppBrowserViewModel(ICoreServices coreServices, IClipboardService clipboardService, ISharingPlugin sharingPlugin)
        : base(coreServices)
        {
            CopyUrlCommand = new FAMvxCommand(CopyUrl);
            ShareCommand = new FAMvxCommand(ShareUrl);
            OpenInNativeBrowserCommand = new FAMvxCommand(OpenInNativeBrowser);

            _clipboardService = clipboardService;
            _sharingPlugin = sharingPlugin;
        }

        public override void ViewAppeared()
        {
            Uri url;

            // Only a warning is shown; the invalid value stays in place and the commands still use
            // it.
            if (!Uri.TryCreate(_launchUrl, UriKind.Absolute, out url))
            {
                UserInteraction.LowPriorityAlert(Strings.InAppBrowser_InvalidUrl, AlertLength.Long);
            }
        }

        public void Prepare(Parameters parameter)
        {
            // Sets the backing field directly, so no property change notification is raised here.
            _launchUrl = NormalizeUrl(parameter.Url);
        }

        private string NormalizeUrl(string url)
        {
            string newUrl = url;

            if (!url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
                newUrl = "http://" + url;
            }

            return newUrl;
        }

        private void CopyUrl()
        {
            _clipboardService.AddToClipboard(LaunchUrl, true);
        }

        private void ShareUrl()
        {
            string message = "Have a look at " + LaunchUrl;
            _sharingPlugin.ShareText(message);
        }

        private void OpenInNativeBrowser()
        {
            try
            {
                _sharingPlugin.OpenUrlAction(LaunchUrl);
            }
            catch
            {
                // Any failure from the plugin is reduced to this one alert, and the exception is
                // not passed on.
                UserInteraction.LowPriorityAlert("There was an error opening the browser", AlertLength.Long);
            }
        }

        // Save the state into the bundle
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            bundle.Data[BundleKey] = _launchUrl;
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                // Set through the property so bindings are notified; unlike Prepare, the restored
                // value is not normalized again.
                LaunchUrl = (serializedParameter);
            }
        }
    }
}
