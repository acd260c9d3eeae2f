namespace RenvaRex.Core.ViewModels.Dialogs
{
    /// <summary>
    /// Tells whether in-app distribution update checks are enabled for this build.
    /// </summary>
    public interface IAppCenterDistributionEnableChecker
    {
    }
}
