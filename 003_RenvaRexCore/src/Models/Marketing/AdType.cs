namespace RenvaRex.Core.Models.Marketing;

public enum AdType
{
    /// <summary>
    /// Custom is explicitly 0, so an uninitialized field reads as Custom.
    /// </summary>
    Custom = 0,
    Unified = 1,
    Banner = 2,
    Interstitial = 3,
    Pending = 4
}
