/*
 * Creates the action list component for a given ActionListViewModel mode.
 */
namespace RenvaRex.Core.ViewModels.ActionList.Utils;

public interface IActionListViewModelComponentFactory
{
    IActionListViewModelComponent Create(ActionListViewModel.Mode mode);
}
