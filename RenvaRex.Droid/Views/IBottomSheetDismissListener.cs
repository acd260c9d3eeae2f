namespace RenvaRex.Droid.Views;

/// <summary>
/// Interface for components that need to be notified of bottom sheet dismissal events.
/// This allows proper cleanup and resource management when the bottom sheet is dismissed.
/// </summary>
public interface IBottomSheetDismissListener
{
    /// <summary>
    /// Called when the bottom sheet has been dismissed.
    /// </summary>
    void OnBottomSheetDismissed();
}
