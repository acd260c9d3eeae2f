/*
 * Decides whether to show the feedback banner, shows and hides it, and takes content milestones
 * and app-form feedback reports.
 */
namespace RenvaRex.Core.Services;

public interface IBannerFeedbackService
{
    bool AreConditionsMet();
    void ShowFeedbackBanner();
    void HideFeedbackBanner();
    void UserProvidedFeedbackTroughAppForm();
    void ProcessContentMilestone(BannerFeedbackContentMilestone contentMilestone);
}
