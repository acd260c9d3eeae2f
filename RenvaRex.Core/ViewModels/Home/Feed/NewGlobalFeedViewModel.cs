/*
 * Shows the global feed. The constructor tags navigation from it as FEED_GLOBAL and names it for
 * screen tracking. GetFeed asks the feed service for pages of 15 items, using the token and
 * direction the base class passes in.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.ViewModels.Home.Feed
{
    public class NewGlobalFeedViewModel
        : NewBaseHomeFeedViewModel
    {
        public NewGlobalFeedViewModel(
            ICoreFeedServices coreFeedServices)
            : base(coreFeedServices)
        {
            _feedViewModelComponent.Source = NavigationSources.FEED_GLOBAL;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Feed - Global";
        }

        /// <summary>
        /// Returns the service task directly, with no local items merged into the page.
        /// </summary>
        protected override Task<(IList<FeedItem> feedItems, Pagination pagination)> GetFeed(string token, FeedDirection direction, System.Threading.CancellationToken cancellationToken)
        {
            return _feedService.GetGlobalFeed(15, token, direction, cancellationToken);
        }

        protected override Utilities.FeedsType GetFeedType()
        {
            return Utilities.FeedsType.Global;
        }
    }
}
