/*
 * Shows a message with an optional action; duration defaults to 3000 and the display can be
 * cancelled by token.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IHighPriorityMessage
{
    void Show(string message, string? actionText = null, Action? action = null, int duration = 3000, CancellationToken cancellationToken = default);
}
