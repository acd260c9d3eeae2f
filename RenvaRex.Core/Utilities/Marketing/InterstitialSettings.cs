namespace RenvaRex.Core.Utilities.Marketing;

/// <summary>
/// What a screen asks the interstitial ads service to show.
/// </summary>
public class InterstitialSettings
{
}
