/*
 * Empty view model, used as a navigation container for edit screens.
 */
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Containers
{
    public class EditNavigationContainerViewModel : MvxViewModel
    {
    }
}
