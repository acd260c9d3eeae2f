/*
 * Watches a view's global layout passes and reports whether the soft keyboard looks open or
 * closed. Each pass restarts a 350 ms wait, so a burst of layout passes produces only one
 * callback, from the last pass, run on the main thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.OS;
using Android.Views;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Droid.Views.BodyOfWater.Utils
{
    class ReportMissingWaterOnGlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        readonly View _view;
        readonly Action _onKeyboardShown;
        readonly Action _onKeyboardHidden;

        CancellationTokenSource _cts;

        public ReportMissingWaterOnGlobalLayoutListener(View view, Action onKeyboardShown, Action onKeyboardHidden)
        {
            _view = view;
            _onKeyboardShown = onKeyboardShown;
            _onKeyboardHidden = onKeyboardHidden;
        }

        public void OnGlobalLayout()
        {
            // Cancelling the earlier source makes any pending wait end without acting, so only the
            // newest layout pass decides.
            _cts?.Cancel();
            _cts = new CancellationTokenSource();
            var r = new Rect();
            _view.GetWindowVisibleDisplayFrame(r);
            // For example, root height 2000, frame top 60 and bottom 1200 give 740, which is above
            // 500 and counts as keyboard shown.
            var keyboardHeight = _view.RootView.Height - r.Bottom - r.Top;
            var token = _cts.Token;
            if (keyboardHeight > 500)
            {
                WaitAndAct(_onKeyboardShown, token).FireAndForget();
            }
            else
            {
                WaitAndAct(_onKeyboardHidden, token).FireAndForget();
            }
        }

        private async Task WaitAndAct(Action act, CancellationToken token)
        {
            try
            {
                await Task.Delay(350, token);
                if (!token.IsCancellationRequested)
                {
                    // Posted to the main looper because the code after Task.Delay is not
                    // guaranteed to run on the UI thread.
                    new Handler(_view.Context.MainLooper).Post(new Java.Lang.Runnable(() => { act?.Invoke(); }));
                }
            }
            catch (TaskCanceledException)
            {
            }
        }
    }
}
