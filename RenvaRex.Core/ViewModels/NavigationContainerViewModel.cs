using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels;

/// <summary>
/// Host of screens shown as fragments inside one navigation container (lists, pickers). It has no
/// state of its own; the hosted view models do the work.
/// </summary>
public class NavigationContainerViewModel : BaseViewModel
{
    public NavigationContainerViewModel(ICoreServices coreServices) : base(coreServices)
    {
    }
}
