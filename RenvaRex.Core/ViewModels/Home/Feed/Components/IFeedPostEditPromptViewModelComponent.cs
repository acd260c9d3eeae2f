/*
 * Component for post-edit prompt items in a feed: Initialize binds an IFeed, SetupPositionAndPage
 * takes each page of items with its number, and three commands act on a prompt item.
 */
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.Commands;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public interface IFeedPostEditPromptViewModelComponent
{
    IMvxAsyncCommand<FeedPostEditPromptItem> DismissCommand { get; }
    IMvxAsyncCommand<FeedPostEditPromptItem> TriggerPostEditCommand { get; }
    IMvxAsyncCommand<FeedPostEditPromptItem> ShowDetailsCommand { get; }
    void Initialize(IFeed viewModel);
    void SetupPositionAndPage(IReadOnlyList<IFAItem> listItemPage, int page);
}
