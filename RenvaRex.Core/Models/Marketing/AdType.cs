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
    Pending = 4,
    /// <summary>
    /// A native ad shown as a feed row; its extra data comes from the feed ad metadata service.
    /// </summary>
    InFeed = 5,
    ExternalDirectSales = 6,
    ExternalProgrammatic = 7
}
