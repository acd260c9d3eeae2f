/*
 * Declares a contract that exposes the first internal ad and the first external ad of a feed.
 */
using RenvaRex.UI.Tests.Core.Models;

namespace RenvaRex.UI.Tests.Core.Models
{
    public interface IUITestFeedSummary
    {
        UITestFeedItemModel FirstInternalAd { get; set; }
        UITestFeedItemModel FirstExternalAd { get; set; }
    }
}
