/*
 * Error handling for IFAListViewModel, with an added settable message icon.
 */
namespace RenvaRex.Core.ViewModels.Components;

public interface IFAListErrorHandlingViewModelComponent : IErrorHandlingViewModelComponent<IFAListViewModel>
{
    string MessageIcon { get; set; }
}
