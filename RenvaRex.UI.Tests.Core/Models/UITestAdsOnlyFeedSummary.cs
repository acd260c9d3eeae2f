
/*
 * Implements the feed summary contract and adds slots for the first external direct-sales ad and
 * the first programmatic ad, as plain settable properties.
 */
namespace RenvaRex.UI.Tests.Core.Models;

public class UITestAdsOnlyFeedSummary : IUITestFeedSummary
{
    public UITestFeedItemModel FirstInternalAd { get; set; }
    public UITestFeedItemModel FirstExternalAd { get; set; }
    public UITestFeedItemModel FirstExternalDirectSalesAd { get; set; }
    public UITestFeedItemModel FirstExternalProgrammaticAd { get; set; }
}
