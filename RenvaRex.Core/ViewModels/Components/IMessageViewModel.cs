/*
 * Settable message state for binding: title, body, image name, action title, inline mode and
 * visibility.
 */
namespace RenvaRex.Core.ViewModels.Components;

public interface IMessageViewModel
{
    string MessageTitle { get; set; }
    string Message { get; set; }
    string MessageImageName { get; set; }
    string MessageActionTitle { get; set; }
    RenvaRex.Core.Services.BootInlineMode MessageMode { get; set; }
    bool ShowMessage { get; set; }
}
