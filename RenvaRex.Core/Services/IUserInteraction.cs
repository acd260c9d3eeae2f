using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Alerts and dialogs shown to the user, implemented by the platform.
    /// </summary>
    public interface IUserInteraction
    {
        /// <summary>
        /// A short unobtrusive message (snackbar) that goes away on its own.
        /// </summary>
        void LowPriorityAlert(string message, AlertLength length = AlertLength.Short, bool isDismissable = true);

        Task LowPriorityAlertAsync(string message, AlertLength length = AlertLength.Short, bool isDismissable = true);

        /// <summary>
        /// A dialog with one button; completes when it is closed.
        /// </summary>
        Task ShowAlertSingleOptionAsync(string title, string message, string buttonText = "OK", string icon = null);

        /// <summary>
        /// True when the user confirms.
        /// </summary>
        Task<bool> ShowConfirmCancelAsync(string message, string confirmText, string cancelText, string icon = null, string title = null);

        /// <summary>
        /// Asks the user to type confirmationText before deleting; true when they do and confirm.
        /// </summary>
        Task<bool> ConfirmDeleteAsync(string title, string message, string confirmationText);

        /// <summary>
        /// Creates a blocking alert without showing it yet.
        /// </summary>
        IBootAlert CreateBootAlert(BootAlertMode mode);

        /// <summary>
        /// Shows a blocking alert; true when the user confirms.
        /// </summary>
        Task<bool> ShowBootAsync(AlertSettings settings);

        /// <summary>
        /// Shows the settings on an alert made by CreateBootAlert and returns the button pressed.
        /// </summary>
        Task<BootResult> ShowBootAsync(IBootAlert alert, AlertSettings settings);
    }
}
