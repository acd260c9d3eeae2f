/*
 * Reflects page load progress in a progress bar and toolbar title, and switches HTML5 full-screen
 * content between two containers. OnShowCustomView stores the view in _customView, moves it into
 * the full-screen container, hides the standard one, sets the Fullscreen and KeepScreenOn window
 * flags and dims the system bars; OnHideCustomView removes that view and undoes each step.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

public class FAWebChromeClient : WebChromeClient
{
    private View? _customView = null;
    private readonly ProgressBar _progressBar;
    private readonly Toolbar _toolbar;
    private readonly Android.App.Activity _activity;
    private readonly ViewGroup _standardModeContainer;
    private readonly ViewGroup _fullscreenModeContainer;
    public FAWebChromeClient(ProgressBar progressBar, Toolbar toolbar, Android.App.Activity activity,
        ViewGroup standardModeContainer, ViewGroup fullscreenModeContainer)
    {
        _progressBar = progressBar;
        _toolbar = toolbar;
        _activity = activity;
        _standardModeContainer = standardModeContainer;
        _fullscreenModeContainer = fullscreenModeContainer;
    }

    public override void OnProgressChanged(WebView? view, int newProgress)
    {
        // The bar is re-shown only for partial progress and only if it had been hidden at a
        // previous 100.
        if (newProgress < 100 && _progressBar.Visibility == ViewStates.Gone)
        {
            _progressBar.Visibility = ViewStates.Visible;
        }

        _progressBar.Progress = newProgress;
        if (newProgress == 100)
        {
            _progressBar.Visibility = ViewStates.Gone;
            // At 100 the toolbar shows the page's title in place of whatever was shown while
            // loading.
            _toolbar.Title = view.Title;
        }
    }

    public override void OnHideCustomView()
    {
        _fullscreenModeContainer.RemoveView(_customView);
        _fullscreenModeContainer.Visibility = ViewStates.Gone;
        _standardModeContainer.Visibility = ViewStates.Visible;
        _customView = null;

        var attrs = _activity.Window.Attributes;
        // The attributes are read, masked with ~ to clear just these two flags, and written back
        // so the window applies them.
        attrs.Flags &= ~WindowManagerFlags.Fullscreen;
        attrs.Flags &= ~WindowManagerFlags.KeepScreenOn;
        _activity.Window.Attributes = attrs;

        if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich)
        {
            // 0 brings back the default, fully visible system bars after the low-profile mode set
            // on show.
            _activity.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)0;
        }
    }

    public override void OnShowCustomView(View? view, ICustomViewCallback? callback)
    {
        // A second show while one is already displayed hides the current view and returns without
        // adding the new one.
        if (_customView != null)
        {
            OnHideCustomView();
            return;
        }

        _customView = view;
        _fullscreenModeContainer.AddView(_customView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        _fullscreenModeContainer.Visibility = ViewStates.Visible;
        _standardModeContainer.Visibility = ViewStates.Gone;

        var attrs = _activity.Window.Attributes;
        attrs.Flags |= WindowManagerFlags.Fullscreen;
        attrs.Flags |= WindowManagerFlags.KeepScreenOn;
        _activity.Window.Attributes = attrs;

        if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich)
        {
            _activity.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LowProfile;
        }
    }
}
