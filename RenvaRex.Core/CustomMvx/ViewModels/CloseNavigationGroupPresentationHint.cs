using MvvmCross.ViewModels;

namespace RenvaRex.Core.CustomMvx.ViewModels
{
    /// <summary>
    /// Asks the presenter to close the whole navigation group (the stack of screens opened together)
    /// that the current screen belongs to.
    /// </summary>
    public class CloseNavigationGroupPresentationHint : MvxPresentationHint
    {
    }
}
