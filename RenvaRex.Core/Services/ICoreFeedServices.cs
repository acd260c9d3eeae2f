/*
 * Bundles many feed-related services and view-model components into one aggregate, so a consumer
 * receives them through a single object. Its members range from core services, timers, the media
 * outbox and upload status checks to sharing, deep linking, version checks, ads, local comments,
 * impression tracking, quick discovery and membership components. Each member is exposed as a
 * property of its own interface type, so implementations can be swapped or mocked one by one.
 */
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.DeepLinking;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Home.Feed.Components;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;

namespace RenvaRex.Core.Services;

public interface ICoreFeedServices
{
    ICoreServices CoreServices { get; }
    ITimerFactory TimerFactory { get;  }
    IMediaOutbox MediaOutbox { get; }
    IPostUploadStatusChecker PostUploadStatusChecker { get; }
    ISharingMenu SharingMenu { get; }
    IShareMessageFactory ShareMessageFactory { get; }
    IMessageViewModelComponent MessageViewModelComponent { get; }
    IFeedService FeedService { get; }
    ILocalCommentsService LocalCommentsService { get; }
    IFeedViewModelComponent FeedViewModelComponent { get; }
    IFeedAdsViewModelComponent FeedAdsViewModelComponent { get; }
    IFeedListItemBuilder FeedListItemBuilder { get; }
    IDeepLinkingNavigator DeepLinkingNavigator { get; }
    IVersionCheckService VersionCheckService { get; }
    IMvxHelper MvxHelper { get; }
    IImpressionTrackerViewModelComponent ImpressionTrackerViewModelComponent { get; }
    IFeedHelper FeedHelper { get; }
    IGlobalCommunicationsCoordinator GlobalCommunicationsCoordinator { get; }
    IQuickDiscoveryViewModelComponent QuickDiscoveryViewModelComponent { get; }
    IFeedTrialMembershipPreviewViewModelComponent FeedTrialMembershipPreviewViewModelComponent { get; }
    IMembershipUnlockedViewModelComponent MembershipUnlockedViewModelComponent { get; }
    IFeedReviewPromptViewModelComponent FeedReviewPromptViewModelComponent { get; }
    /// <summary>
    /// This and the next property are the only ones with setters, so code holding the aggregate can
    /// replace these two components while the rest stay read-only.
    /// </summary>
    IFeedPostEditPromptViewModelComponent FeedPostEditPromptViewModelComponent { get; set; }
    IMembershipLevelViewModelComponent MembershipLevelViewModelComponent { get; set; }
}
