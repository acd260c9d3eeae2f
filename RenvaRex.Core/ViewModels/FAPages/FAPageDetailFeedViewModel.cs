using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.Home.Feed;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FAPages
{
    /// <summary>
    /// The Feed tab of a page's detail screen: the page's posts, paged like the home feeds.
    /// </summary>
    public class FAPageDetailFeedViewModel
        : NewBaseHomeFeedViewModel, IMvxViewModel<FAPageDetailFeedViewModel.Parameters>
    {
        private const int PageSize = 15;

        private readonly IFAPagesService _faPagesService;
        private IReadonlyFAPage _faPage;

        public FAPageDetailFeedViewModel(ICoreFeedServices coreFeedServices, IFAPagesService faPagesService)
            : base(coreFeedServices)
        {
            _faPagesService = faPagesService;
            _feedViewModelComponent.Source = NavigationSources.BUSINESS_PAGE_DETAILS_FEED;

            _emptyMessageTitle = Strings.NoActivity;

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Page Detail - Feed";
        }

        public void Prepare(Parameters parameter)
        {
            _faPage = parameter.FAPage;
        }

        /// <summary>
        /// The page service returns the next-page token alone; it becomes the Pagination the base
        /// expects (no token means no older posts).
        /// </summary>
        protected override async Task<(IList<FeedItem> feedItems, Pagination pagination)> GetFeed(string token, FeedDirection direction, CancellationToken cancellationToken)
        {
            var (posts, paginationToken) = await _faPagesService.GetFAPageFeed(_faPage.Id, PageSize, token, direction, cancellationToken);
            return (posts, new Pagination { Token = paginationToken, HasMoreOlderResults = !string.IsNullOrEmpty(paginationToken) });
        }

        /// <summary>
        /// Not one of the home feeds; the type is only needed by them.
        /// </summary>
        protected override FeedsType GetFeedType() => FeedsType.Global;

        public class Parameters
        {
            public IReadonlyFAPage FAPage { get; set; }
        }
    }
}
