/*
 * Decides for each navigation in a WebView whether the page loads in place or is handed to the
 * sharing plugin. Services come from the MvvmCross IoC container at construction. URLs the
 * detector classes as External, and PDF links that an installed app can view, go to OpenUrlAction
 * and return true so the WebView does not load them. Everything else falls to default handling.
 */
using System;
using Android.Graphics;
using Android.Net;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Navigations;
using MvvmCross;
#nullable enable
using MvvmCross.Platforms.Android;
using Android.Views;
using Android.Content;

public class FAWebViewClient : WebViewClient
{
    private readonly ProgressBar _progressBar;
    private readonly AndroidX.AppCompat.Widget.Toolbar _toolbar;
    private readonly IBrowserTypeDetector _browserTypeDetector;
    private readonly ISharingPlugin _sharingPlugin;
    private readonly IUserInteraction _userInteraction;
    private readonly IMvxAndroidCurrentTopActivity _currentTopActivity;
    public FAWebViewClient(ProgressBar progressBar, AndroidX.AppCompat.Widget.Toolbar toolbar)
    {
        _progressBar = progressBar;
        _toolbar = toolbar;
        _browserTypeDetector = Mvx.IoCProvider.Resolve<IBrowserTypeDetector>();
        _sharingPlugin = Mvx.IoCProvider.Resolve<ISharingPlugin>();
        _userInteraction = Mvx.IoCProvider.Resolve<IUserInteraction>();
        _currentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
    }

    public override bool ShouldOverrideUrlLoading(WebView? view, IWebResourceRequest? request)
    {
        try
        {
            _progressBar.Progress = 0;
            _progressBar.Visibility = Android.Views.ViewStates.Visible;
            // Progress is reset and the bar shown before the decision, and the toolbar shows the
            // raw URL until a page title replaces it.
            _toolbar.Title = request!.Url!.ToString();
            var url = request.Url.ToString();

            if (_browserTypeDetector.Detect(url.ToString()) == BrowserType.External)
            {
                _sharingPlugin.OpenUrlAction(url);
                return true;
            }
            else if (url.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase) && CanResolve(request.Url))
            {
                _sharingPlugin.OpenUrlAction(url);
                return true;
            }

            return base.ShouldOverrideUrlLoading(view, request);
        }
        catch (Exception e)
        {
            RenvaRexLogger.Instance.Exception(e);
            // Any failure, from the detector, the plugin or CanResolve, is logged and reported as
            // "no app can handle this URL", and false lets the WebView load it.
            _userInteraction.LowPriorityAlert(Strings.ThereIsNoAppToHandleThisUrl, AlertLength.Long);
            return false;
        }
    }

    bool CanResolve(Android.Net.Uri? url)
    {
        // Asks the top activity's package manager for any activity handling a VIEW intent on the
        // URI; with no current activity the ! access throws into the caller's catch.
        return new Android.Content.Intent(Intent.ActionView, url).ResolveActivity(_currentTopActivity.Activity!.PackageManager) != null;
    }
}
