/*
 * Carries the toolbar item strings that became visible or became invisible.
 */
namespace RenvaRex.Core.ViewModels.Toolbars;

public class ToolbarItemsEventArgs : EventArgs
{
    public IReadOnlyList<string> BecameVisible { get; init; } = null!;
    public IReadOnlyList<string> BecameInvisible { get; init; } = null!;
}
