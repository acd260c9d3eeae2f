/*
 * Gathers the services and view model components a feed screen draws on into one object, exposing
 * each as a property. The constructor stores every argument in the matching property as given,
 * with no null checks, so a null argument surfaces only when that property is used. Nullable
 * checking is on, yet every reference property is declared non-nullable, so the compiler assumes
 * all of them are set. Properties fall into three groups by setter: private setters, get-only
 * ones, and public setters that any holder of the object can swap after construction.
 */
#nullable enable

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

public class CoreFeedServices : ICoreFeedServices
{
    /// <summary>
    /// Private setters: these stay as the constructor left them unless code inside this class
    /// reassigns them.
    /// </summary>
    public ICoreServices CoreServices { get; private set; }
    public ITimerFactory TimerFactory { get; private set; }
    public IMediaOutbox MediaOutbox { get; private set; }
    public IPostUploadStatusChecker PostUploadStatusChecker { get; private set; }
    public ISharingMenu SharingMenu { get; private set; }
    public IShareMessageFactory ShareMessageFactory { get; private set; }
    public IMessageViewModelComponent MessageViewModelComponent { get; private set; }
    public IFeedService FeedService { get; private set; }
    public ILocalCommentsService LocalCommentsService { get; private set; }
    public IFeedViewModelComponent FeedViewModelComponent { get; private set; }
    public IFeedAdsViewModelComponent FeedAdsViewModelComponent { get; private set; }
    public IFeedListItemBuilder FeedListItemBuilder { get; private set; }
    public IDeepLinkingNavigator DeepLinkingNavigator { get; private set; }
    public IVersionCheckService VersionCheckService { get; private set; }
    public IMvxHelper MvxHelper { get; private set; }
    /// <summary>
    /// Get-only: these two can be assigned only in the constructor.
    /// </summary>
    public IImpressionTrackerViewModelComponent ImpressionTrackerViewModelComponent { get; }
    public IFeedHelper FeedHelper { get; }
    /// <summary>
    /// Public setters from here down: replacing one changes what every later reader of this same
    /// instance sees.
    /// </summary>
    public IGlobalCommunicationsCoordinator GlobalCommunicationsCoordinator { get; set; }
    public IQuickDiscoveryViewModelComponent QuickDiscoveryViewModelComponent { get; set; }
    public IFeedTrialMembershipPreviewViewModelComponent FeedTrialMembershipPreviewViewModelComponent { get; set; }
    public IMembershipUnlockedViewModelComponent MembershipUnlockedViewModelComponent { get; set; }
    public IFeedReviewPromptViewModelComponent FeedReviewPromptViewModelComponent { get; set; }
    public IFeedPostEditPromptViewModelComponent FeedPostEditPromptViewModelComponent { get; set; }
    public IMembershipLevelViewModelComponent MembershipLevelViewModelComponent { get; set; }

    /// <summary>
    /// Parameter order differs from property order, for example the ads component comes after the
    /// communications coordinator and the list item builder comes after the feed component, so
    /// positional calls must follow this parameter list rather than the property declarations.
    /// </summary>
    public CoreFeedServices
    (
        ICoreServices coreServices,
        ITimerFactory timerFactory,
        IMediaOutbox mediaOutbox,
        IPostUploadStatusChecker postUploadStatusChecker,
        ISharingMenu sharingMenu,
        IShareMessageFactory shareMessageFactory,
        IMessageViewModelComponent messageViewModelComponent,
        IFeedService feedService,
        ILocalCommentsService localCommentsService,
        IFeedViewModelComponent feedViewModelComponent,
        IFeedListItemBuilder feedListItemBuilder,
        IDeepLinkingNavigator deepLinkingNavigator,
        IVersionCheckService versionCheckService,
        IMvxHelper mvxHelper,
        IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
        IFeedHelper feedHelper,
        IGlobalCommunicationsCoordinator globalCommunicationsCoordinator,
        IFeedAdsViewModelComponent feedAdsViewModelComponent,
        IQuickDiscoveryViewModelComponent quickDiscoveryViewModelComponent,
        IFeedTrialMembershipPreviewViewModelComponent feedTrialMembershipPreviewViewModelComponent,
        IMembershipUnlockedViewModelComponent membershipUnlockedViewModelComponent,
        IFeedReviewPromptViewModelComponent feedReviewPromptViewModelComponent,
        IFeedPostEditPromptViewModelComponent feedPostEditPromptViewModelComponent,
        IMembershipLevelViewModelComponent membershipLevelViewModelComponent
    )
    {
        // Assignments are one to one; adding a dependency needs a parameter, a property and a line
        // here, or the property stays null at run time.
        CoreServices = coreServices;
        TimerFactory = timerFactory;
        MediaOutbox = mediaOutbox;
        PostUploadStatusChecker = postUploadStatusChecker;
        SharingMenu = sharingMenu;
        ShareMessageFactory = shareMessageFactory;
        MessageViewModelComponent = messageViewModelComponent;
        FeedService = feedService;
        LocalCommentsService = localCommentsService;
        FeedViewModelComponent = feedViewModelComponent;
        FeedListItemBuilder = feedListItemBuilder;
        DeepLinkingNavigator = deepLinkingNavigator;
        VersionCheckService = versionCheckService;
        MvxHelper = mvxHelper;
        ImpressionTrackerViewModelComponent = impressionTrackerViewModelComponent;
        FeedHelper = feedHelper;
        GlobalCommunicationsCoordinator = globalCommunicationsCoordinator;
        FeedAdsViewModelComponent = feedAdsViewModelComponent;
        QuickDiscoveryViewModelComponent = quickDiscoveryViewModelComponent;
        FeedTrialMembershipPreviewViewModelComponent = feedTrialMembershipPreviewViewModelComponent;
        MembershipUnlockedViewModelComponent = membershipUnlockedViewModelComponent;
        FeedReviewPromptViewModelComponent = feedReviewPromptViewModelComponent;
        FeedPostEditPromptViewModelComponent = feedPostEditPromptViewModelComponent;
        MembershipLevelViewModelComponent = membershipLevelViewModelComponent;
    }
}
