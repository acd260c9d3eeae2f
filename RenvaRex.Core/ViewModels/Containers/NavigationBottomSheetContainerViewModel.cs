/*
 * View model with no behaviour of its own, used as a bottom-sheet navigation container.
 */
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Containers;

public class NavigationBottomSheetContainerViewModel : BaseViewModel
{
    public NavigationBottomSheetContainerViewModel(ICoreServices coreServices) : base(coreServices)
    {
    }
}
