/*
 * Holds a list of converted feed items and filters it on each access into sponsored, internal and
 * external ad lists. Posts must be set before any filter is read.
 */
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.UI.Tests.Core.Models;

public class UITestFeedSummary
{
    public List<UITestFeedItemModel> Posts { get; set; }

    /// <summary>
    /// Filters on IsSponsored rather than AdType, so an external ad is counted here only if its
    /// post is flagged as sponsored.
    /// </summary>
    public List<UITestFeedItemModel> AllAds => Posts.Where(x => x.IsSponsored).ToList();
    public List<UITestFeedItemModel> InternalAds => Posts.Where(x => x.AdType == AdType.Internal).ToList();
    /// <summary>
    /// AdPlaceholder items are left out.
    /// </summary>
    public List<UITestFeedItemModel> ExternalAds => Posts.Where(x => x.AdType == AdType.ExternalDirectSales || x.AdType == AdType.ExternalProgrammatic).ToList();
}
