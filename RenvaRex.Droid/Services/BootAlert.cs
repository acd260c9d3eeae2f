using System;
using System.Threading.Tasks;
using Android.Content;
using RenvaRex.Core.Services;
using AlertDialog = Android.App.AlertDialog;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// A blocking alert as an Android dialog that the back button does not close. Show builds the
    /// dialog from the current texts; the confirm button completes CompletionSource with Retry in
    /// the Retryable mode and Confirm otherwise, the cancel button with Cancel. Close dismisses the
    /// dialog and completes a pending CompletionSource with Cancel.
    /// </summary>
    public class BootAlert : IBootAlert
    {
        private readonly Context _context;
        private readonly BootAlertMode _mode;
        private AlertDialog _dialog;

        public BootAlert(Context context, BootAlertMode mode)
        {
            _context = context;
            _mode = mode;
        }

        public bool IsRunning { get; set; }

        public string Message { get; set; }

        public string TitleText { get; set; }

        /// <summary>
        /// There is no picture on this alert, so this changes nothing.
        /// </summary>
        public bool HideImage { get; set; }

        public bool HideCancel { get; set; }

        public string ConfirmButtonTitle { get; set; }

        public string CancelButtonTitle { get; set; }

        public TaskCompletionSource<BootResult> CompletionSource { get; set; }

        public void Show()
        {
            _dialog?.Dismiss();

            var builder = new AlertDialog.Builder(_context)
                .SetTitle(TitleText)
                .SetMessage(Message)
                .SetCancelable(false)
                .SetPositiveButton(ConfirmButtonTitle, (sender, args) =>
                    CompletionSource?.TrySetResult(_mode == BootAlertMode.Retryable ? BootResult.Retry : BootResult.Confirm));

            if (!HideCancel)
            {
                builder.SetNegativeButton(CancelButtonTitle, (sender, args) => CompletionSource?.TrySetResult(BootResult.Cancel));
            }

            _dialog = builder.Create();
            _dialog.Show();
        }

        public void Close()
        {
            _dialog?.Dismiss();
            _dialog = null;
            CompletionSource?.TrySetResult(BootResult.Cancel);
        }
    }
}
