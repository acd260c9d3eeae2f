namespace RenvaRex.Core.ViewModels.Dialogs
{
    /// <summary>
    /// The build's in-app distribution setting; the session listener that takes it runs no update
    /// check, so it holds no value yet.
    /// </summary>
    public class AppCenterDistributionEnableChecker : IAppCenterDistributionEnableChecker
    {
    }
}
