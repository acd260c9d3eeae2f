using System;

namespace RenvaRex.Core.Services;

/// <summary>
/// Decides from the counters in preferences whether the user has used the app enough to be asked
/// for feedback: after creating a post, after enough likes, comments and follows, or after opening
/// enough post details, and never again within 30 days of the last time the banner showed, nor
/// after the user sent feedback through the app's form.
/// </summary>
public class BannerFeedbackConditionsEvaluator : IBannerFeedbackConditionsEvaluator
{
    public const string CounterKeyPrefix = "BannerFeedback_";
    public const string LastShownKey = "BannerFeedback_LastShown";
    public const string FeedbackGivenKey = "BannerFeedback_FeedbackGiven";

    private static readonly TimeSpan ShowInterval = TimeSpan.FromDays(30);

    private readonly IPreferences _preferences;

    public BannerFeedbackConditionsEvaluator(IPreferences preferences)
    {
        _preferences = preferences;
    }

    public int CommentCountThreshold => 3;

    public int FollowedEntitiesCountThreshold => 5;

    public int OpenedPostDetailCountThreshold => 10;

    public int PostLikedCountThreshold => 10;

    public bool IsOpenedPostDetailCountConditionMet() => Count(BannerFeedbackContentMilestone.OpenedPostDetail) >= OpenedPostDetailCountThreshold;

    public bool IsPostCreatedConditionMet() => Count(BannerFeedbackContentMilestone.PostCreated) > 0;

    /// <summary>
    /// All three kinds of action must have reached their thresholds.
    /// </summary>
    public bool IsUserActionsConditionMet() =>
        Count(BannerFeedbackContentMilestone.CommentedPost) >= CommentCountThreshold
        && Count(BannerFeedbackContentMilestone.FollowEntity) >= FollowedEntitiesCountThreshold
        && Count(BannerFeedbackContentMilestone.LikedPost) >= PostLikedCountThreshold;

    public bool IsLastShownDateConditionMet()
    {
        if (_preferences.GetLong(FeedbackGivenKey, 0) != 0)
        {
            return false;
        }

        var lastShown = _preferences.GetLong(LastShownKey, 0);
        return lastShown == 0 || DateTimeOffset.UtcNow - DateTimeOffset.FromUnixTimeSeconds(lastShown) >= ShowInterval;
    }

    public static string CounterKey(BannerFeedbackContentMilestone milestone) => CounterKeyPrefix + milestone;

    private long Count(BannerFeedbackContentMilestone milestone) => _preferences.GetLong(CounterKey(milestone), 0);
}
