/*
 * Gives the visual roles of alert buttons, from highlighted to destructive and cancel.
 */
namespace RenvaRex.Core.Services
{
    public enum AlertStyleKind
    {
        Highlighted,
        Primary,
        Secondary,
        Destructive,
        Cancel
    }
}
