/*
 * Declares copying text to the clipboard, with a message flag that defaults to true.
 */
namespace RenvaRex.Core.Services;

public interface IClipboardService
{
    void AddToClipboard(string text, bool showMessage = true);
}
