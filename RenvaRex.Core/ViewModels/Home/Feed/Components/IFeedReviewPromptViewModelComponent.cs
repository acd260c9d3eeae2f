/*
 * Review prompt component for a feed: Initialize binds an IFeed and a delegate returning feed
 * models, and TriggerReviewCommand pairs an int rating with the prompt item.
 */
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public interface IFeedReviewPromptViewModelComponent
{
    IMvxAsyncCommand<FeedReviewPromptItem> DismissCommand { get; }
    IMvxAsyncCommand<(int rating, FeedReviewPromptItem)> TriggerReviewCommand { get; }
    void Initialize(IFeed viewModel, Func<IList<FeedItem>> modelLoader);
    void ViewDestroy();
}
