using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    /// <summary>
    /// Turns feed models into feed rows, and refreshes an existing row from a changed model.
    /// </summary>
    public interface IFeedListItemBuilder
    {
        /// <summary>
        /// The row for the model, or null for a model that has no row.
        /// </summary>
        IFAItem CreateFeedItem(FeedItem feedItem);

        void UpdateFeedItem(IFAItem item, FeedItem feedItem);
    }
}
