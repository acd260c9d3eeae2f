/*
 * Holds int thresholds for comments, followed entities, post detail opens and likes. It adds four
 * bool checks on opens, post creation, user actions and the last shown date.
 */
namespace RenvaRex.Core.Services;

public interface IBannerFeedbackConditionsEvaluator
{
    int CommentCountThreshold { get; }
    int FollowedEntitiesCountThreshold { get; }

    int OpenedPostDetailCountThreshold { get; }
    int PostLikedCountThreshold { get; }

    bool IsOpenedPostDetailCountConditionMet();
    bool IsPostCreatedConditionMet();
    bool IsUserActionsConditionMet();
    bool IsLastShownDateConditionMet();
}
