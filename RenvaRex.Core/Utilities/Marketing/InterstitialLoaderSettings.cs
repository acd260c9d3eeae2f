namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// What the platform interstitial loader is asked to load.
    /// </summary>
    public class InterstitialLoaderSettings
    {
    }
}
