/*
 * Shows the app's alerts on Android. The dialog methods do their view work through the main-thread
 * dispatcher. Each returns a task backed by a completion source that the dialog's button and
 * dismiss handlers settle, so the caller awaits the user's answer and not just the showing. Boot
 * alerts are built by CreateBootAlert, then filled and shown by the two-argument ShowBootAsync.
 * The one-argument overload closes them when it made the alert itself.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Widget;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;
using AlertDialog = Android.App.AlertDialog;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// Alerts as Android dialogs and toasts on the activity on top (the application context when
    /// there is none), made on the main thread. A dialog's task completes when one of its buttons
    /// is pressed; a dialog closed without a button (back) counts as cancel. The icon names are
    /// not shown.
    /// </summary>
    public class UserInteraction : IUserInteraction
    {
        private readonly IMvxAndroidCurrentTopActivity _topActivity;
        /// <summary>
        /// Android views may only be created and shown on the main thread, so the dialogs and
        /// toasts here are built inside calls to this dispatcher.
        /// </summary>
        private readonly IMvxMainThreadAsyncDispatcher _mainThreadDispatcher;

        public UserInteraction(IMvxAndroidCurrentTopActivity topActivity, IMvxMainThreadAsyncDispatcher mainThreadDispatcher)
        {
            _topActivity = topActivity;
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        /// <summary>
        /// Evaluated on each use, so a dialog attaches to whichever activity is on top when it is
        /// built. If the tracker or its activity is null, the application context is used instead.
        /// </summary>
        private Context DialogContext => (Context)_topActivity?.Activity ?? Android.App.Application.Context;

        /// <summary>
        /// Shown as a toast, which goes away on its own whether or not it is dismissable.
        /// </summary>
        public void LowPriorityAlert(string message, AlertLength length = AlertLength.Short, bool isDismissable = true)
        {
            // The task is discarded, so this returns at once and the toast appears whenever the
            // main thread gets to it.
            LowPriorityAlertAsync(message, length, isDismissable);
        }

        public Task LowPriorityAlertAsync(string message, AlertLength length = AlertLength.Short, bool isDismissable = true)
        {
            // The task completes once Show has run on the main thread, not when the toast goes
            // away. Long maps to the long toast length, and any other value maps to the short one.
            return _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
                Toast.MakeText(DialogContext, message, length == AlertLength.Long ? ToastLength.Long : ToastLength.Short).Show());
        }

        public async Task ShowAlertSingleOptionAsync(string title, string message, string buttonText = "OK", string icon = null)
        {
            // RunContinuationsAsynchronously keeps the caller's code after await from running
            // inline inside the Android click or dismiss callback.
            var closed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                var dialog = new AlertDialog.Builder(DialogContext)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(buttonText, (sender, args) => closed.TrySetResult(true))
                    .Create();
                // Pressing the button also dismisses the dialog, so both handlers fire, and
                // TrySetResult lets the second call do nothing instead of throwing. Closing with
                // back reaches only this handler, which still ends the wait.
                dialog.DismissEvent += (sender, args) => closed.TrySetResult(true);
                dialog.Show();
            });
            await closed.Task;
        }

        public async Task<bool> ShowConfirmCancelAsync(string message, string confirmText, string cancelText, string icon = null, string title = null)
        {
            var answer = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                var dialog = new AlertDialog.Builder(DialogContext)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetPositiveButton(confirmText, (sender, args) => answer.TrySetResult(true))
                    .SetNegativeButton(cancelText, (sender, args) => answer.TrySetResult(false))
                    .Create();
                // Android runs a button's listener before dismissing the dialog. After Confirm the
                // result is already true and this false is ignored, so only closing without a
                // button yields false here.
                dialog.DismissEvent += (sender, args) => answer.TrySetResult(false);
                dialog.Show();
            });
            return await answer.Task;
        }

        /// <summary>
        /// The delete button counts only when the typed text equals confirmationText (ignoring
        /// spaces around it).
        /// </summary>
        public async Task<bool> ConfirmDeleteAsync(string title, string message, string confirmationText)
        {
            var answer = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                var input = new EditText(DialogContext);
                // Example: with confirmationText "DELETE", typing " DELETE " gives true after
                // trimming. Typing "delete" gives false, because the ordinal comparison is
                // case-sensitive.
                var dialog = new AlertDialog.Builder(DialogContext)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetView(input)
                    .SetPositiveButton(Strings.Delete, (sender, args) =>
                        answer.TrySetResult(string.Equals(input.Text?.Trim(), confirmationText, StringComparison.Ordinal)))
                    .SetNegativeButton(Strings.Cancel, (sender, args) => answer.TrySetResult(false))
                    .Create();
                dialog.DismissEvent += (sender, args) => answer.TrySetResult(false);
                dialog.Show();
            });
            return await answer.Task;
        }

        public IBootAlert CreateBootAlert(BootAlertMode mode)
        {
            return new BootAlert(DialogContext, mode);
        }

        /// <summary>
        /// True when the alert was confirmed (or retried).
        /// </summary>
        public async Task<bool> ShowBootAsync(AlertSettings settings)
        {
            var alert = CreateBootAlert(settings?.Mode ?? BootAlertMode.Alert);
            try
            {
                // Any result except Cancel counts as true, so both confirm and retry return true.
                return await ShowBootAsync(alert, settings) != BootResult.Cancel;
            }
            finally
            {
                // Runs after a result or an exception, so the alert this method created is closed
                // either way. The two-argument overload does not close the alert, which leaves
                // that to whoever passed it in.
                await _mainThreadDispatcher.ExecuteOnMainThreadAsync(alert.Close);
            }
        }

        /// <summary>
        /// Unset button titles read OK (Try again in the Retryable mode) and Cancel.
        /// </summary>
        public async Task<BootResult> ShowBootAsync(IBootAlert alert, AlertSettings settings)
        {
            settings ??= new AlertSettings();
            var completion = new TaskCompletionSource<BootResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            await _mainThreadDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                alert.TitleText = settings.Title;
                alert.Message = settings.Message;
                alert.ConfirmButtonTitle = settings.ConfirmTitle ?? (settings.Mode == BootAlertMode.Retryable ? Strings.TryAgain : Strings.OK);
                alert.CancelButtonTitle = settings.CancelTitle ?? Strings.Cancel;
                alert.HideImage = settings.HideImage;
                alert.HideCancel = settings.HideCancel;
                // Only the alert receives this source, so the returned task ends when the alert
                // sets a BootResult into it.
                alert.CompletionSource = completion;
                alert.Show();
            }, false);
            return await completion.Task;
        }
    }
}
