using MvvmCross.Navigation;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.ViewModels;

namespace RenvaRex.Core.Utilities.Extensions;

public static class NavigationServiceExtensions
{
    /// <summary>
    /// Closes the whole navigation group the current screen belongs to; when the presenter cannot
    /// (the screen was not opened in a group), goes back from this screen instead. Failures are
    /// handled by the executer.
    /// </summary>
    public static Task CloseNavigationGroupOrThisIfNotPossible(this IMvxNavigationService navigationService,
        IProtectedExecuter protectedExecuter, ILog log, IMvxAsyncCommand backCommand)
    {
        return protectedExecuter.ExecuteProtected(async () =>
        {
            if (await navigationService.ChangePresentation(new CloseNavigationGroupPresentationHint()))
                return;

            log.Debug("No navigation group to close, closing this screen");
            await backCommand.ExecuteAsync();
        });
    }
}
