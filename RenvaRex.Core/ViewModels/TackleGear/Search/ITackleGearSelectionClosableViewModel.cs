/*
 * View model contract that exposes one command to close the tackle gear selection views.
 */
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public interface ITackleGearSelectionClosableViewModel
{
    IMvxCommand CloseTackleGearSelectionViewsCommand { get; }
}
