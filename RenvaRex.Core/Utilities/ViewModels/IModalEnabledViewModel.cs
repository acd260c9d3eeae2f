/*
 * Tells whether the view model was launched as a modal.
 */
namespace RenvaRex.Core.Utilities.ViewModels;

public interface IModalEnabledViewModel
{
    bool LaunchedAsModal { get; }
}
