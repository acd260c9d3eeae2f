/*
 * Filters a page of feed models into a read-only list.
 */
using RenvaRex.Core.Models.Feed;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils;

public interface IFeedHelper
{
    IReadOnlyList<FeedItem> FilterUnknownItems(IList<FeedItem> modelPage);
}
