/*
 * Groups the MvvmCross commands for one post's interactions: likes, comments, sharing, replies,
 * details, profile, community, analytics, options, photo feed and entities chosen in text.
 */
using MvvmCross.Commands;

namespace RenvaRex.Droid.Utilities.Posts
{
    /// <summary>
    /// Every command is a plain settable property with no default, so any command left unassigned
    /// stays null.
    /// </summary>
    public class PostHandlers
    {
        public IMvxCommand ShowLikesCommand { get; set; }
        public IMvxCommand ShowCommentsCommand { get; set; }
        public IMvxCommand SharePostCommand { get; set; }
        public IMvxCommand ReplyCommentCommand { get; set; }
        public IMvxCommand ShowDetailsCommand { get; set; }
        public IMvxCommand ShowProfileCommand { get; set; }
        public IMvxCommand ShowCommunityCommand { get; set; }
        public IMvxCommand ShowAnalyticsCommand { get; set; }
        public IMvxCommand LikeCommand { get; set; }
        public IMvxCommand ShowOptionsCommand { get; set; }
        public IMvxCommand ShowFeedWithPhotoCommand { get; set; }
        public IMvxCommand EntitySelectedOnTextCommand { get; set; }
    }
}
