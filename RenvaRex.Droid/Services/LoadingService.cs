/*
 * Shows and hides one shared loading indicator on the current top activity, either at once or
 * after a delay. A non-zero delay starts a one-shot timer whose callback moves onto the UI thread
 * and shows the indicator only while the timer field is still set. HideLoading disposes and clears
 * that field on the UI thread before hiding. A hide that runs before the delay elapses therefore
 * stops the pending show.
 */
using System;
using System.Threading;
using Android.App;
using Android.OS;
using RenvaRex.Core.Services;
using RenvaRex.Droid.Utilities;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using RenvaRex.Core.ViewModels;
using ProgressBar = Android.Widget.ProgressBar;

namespace RenvaRex.Droid.Services
{
    public class LoadingService : ILoadingService, IMvxAndroidCurrentTopActivity
    {
        private Timer _timer;
        
        public void ShowLoading(string message = null, int milisecondsDelay = 1000, CancellationTokenSource cancellationTokenSource = null)
        {
            // With no delay the indicator is shown directly, with no timer and no switch to the UI
            // thread.
            if (milisecondsDelay == 0)
            {
                LoadingIndicator.Instance.Show(Activity, message, cancellationTokenSource);
                return;
            }

            // A period of Timeout.Infinite makes the callback fire once, after milisecondsDelay
            // milliseconds.
            _timer = new Timer((object threadState) =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    // HideLoading sets _timer to null, so a hide that ran first cancels this show.
                    if (_timer != null)
                    {
                        LoadingIndicator.Instance.Show(Activity, message, cancellationTokenSource);
                    }
                });
            }, null, milisecondsDelay, Timeout.Infinite); //Depending on the horse power of the device this may cause some mayor lag, so recommand using a time
        }

        public void ShowLoading(Progress<int> progressReporter, string message = null, int milisecondsDelay = 1000, CancellationTokenSource cancellationTokenSource = null)
        {
            ShowLoading(message, milisecondsDelay, cancellationTokenSource);
        }

        public void HideLoading()
        {
            // Disposing and clearing the timer inside the UI-thread callback keeps it in order
            // with the timer's own UI-thread check.
            Activity?.RunOnUiThread(() =>
            {
                _timer?.Dispose();
                _timer = null;
                LoadingIndicator.Instance.Hide(Activity);
            });
        }

        /// <summary>
        /// Resolved from the IoC container on every access, so each use sees whichever activity is
        /// on top at that moment.
        /// </summary>
        public Activity Activity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
    }
}
