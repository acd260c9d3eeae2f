/*
 * Describes an alert that is shown and closed by calls, with title, message, button captions and
 * visibility flags, and whose outcome arrives through a BootResult completion source.
 */
namespace RenvaRex.Core.Services;

public interface IBootAlert
{
    void Close();
    void Show();
    bool IsRunning { get; set; }
    string Message { get; set; }
    string TitleText { get; set; }
    bool HideImage { get; set; }
    bool HideCancel { get; set; }
    string ConfirmButtonTitle { get; set; }
    string CancelButtonTitle { get; set; }
    TaskCompletionSource<BootResult> CompletionSource { get; set; }
}
