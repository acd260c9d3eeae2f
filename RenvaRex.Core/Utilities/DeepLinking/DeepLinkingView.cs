/*
 * One enum of the target screens for deep links, with every value left to the compiler.
 */
namespace RenvaRex.Core.Utilities.DeepLinking
{
    /// <summary>
    /// Screens a deep link can open.
    /// </summary>
    public enum DeepLinkingView
    {
        /// <summary>
        /// Values are implicit and count up from 0 in declaration order, so PostDetail is 0 and
        /// CatchStats is 33. A member inserted anywhere but after CatchStats renumbers every member
        /// below it.
        /// </summary>
        PostDetail,
        UserProfile,
        UserProfileEdit,
        UserProfileGear,
        EmailVerification,
        GroupDetails,
        GroupRequests,
        GroupsDiscover,
        FAPageDetails,
        PagesDiscover,
        PostComments,
        FindAnglers,
        Forecast,
        Map,
        Discover,
        InviteToApp,
        Feedback,
        FeedbackBanner,
        FishSpecies,
        BodyOfWater,
        Login,
        LoginWithEmail,
        PasswordReset,
        LeaveReview,
        QuickTipVideoTutorials,
        Activities,
        NotificationSettings,
        GlobalAnnouncement,
        SetFishingRegion,
        Feeds,
        MoreMenu,
        CreateEntity,
        CreatePostPopUp,
        CatchStats,
    }
}
