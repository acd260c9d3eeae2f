/*
 * Lists the content milestones passed to IBannerFeedbackService.ProcessContentMilestone.
 */
namespace RenvaRex.Core.Services;

public enum BannerFeedbackContentMilestone
{
    PostCreated,
    FollowEntity,
    LikedPost,
    CommentedPost,
    OpenedPostDetail
}
