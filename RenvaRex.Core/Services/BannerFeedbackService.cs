/*
 * Counts content milestones in preferences and, after each one, asks the evaluator whether the
 * banner may show. Showing stamps the current time and zeroes every milestone counter, so the next
 * banner needs both the 30-day gap and fresh counts. Banner clicks come back through an event
 * hooked in the constructor; each click is logged, hides the banner and then branches on the
 * chosen option.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Help;

namespace RenvaRex.Core.Services;

/// <summary>
/// The "do you enjoy the app" banner. Content milestones are counted in preferences; when the
/// evaluator's conditions are met the banner shows, the date is kept, and the counters start
/// again. Yes opens the store review page, No opens the feedback form, Maybe only hides it.
/// </summary>
public class BannerFeedbackService : IBannerFeedbackService
{
    private readonly IBannerFeedback _banner;
    private readonly IBannerFeedbackConditionsEvaluator _conditionsEvaluator;
    private readonly IPreferences _preferences;
    private readonly IRateUs _rateUs;
    private readonly IMvxNavigationService _navigationService;
    private readonly ILog _log;

    public BannerFeedbackService(IBannerFeedback banner, IBannerFeedbackConditionsEvaluator conditionsEvaluator, IPreferences preferences, IRateUs rateUs,
        IMvxNavigationService navigationService, ILog log)
    {
        _banner = banner;
        _conditionsEvaluator = conditionsEvaluator;
        _preferences = preferences;
        _rateUs = rateUs;
        _navigationService = navigationService;
        _log = log;

        // Hooked once here, so each click on this banner runs OnActionButtonClick.
        _banner.OnActionButtonClick += OnActionButtonClick;
    }

    public bool AreConditionsMet()
    {
        // The date check runs first and short-circuits: if the banner showed ten days ago, or
        // feedback was already given, a created post (counter 1) still yields false.
        return _conditionsEvaluator.IsLastShownDateConditionMet()
            && (_conditionsEvaluator.IsPostCreatedConditionMet()
                || _conditionsEvaluator.IsUserActionsConditionMet()
                || _conditionsEvaluator.IsOpenedPostDetailCountConditionMet());
    }

    public void ShowFeedbackBanner()
    {
        _preferences.SetLong(BannerFeedbackConditionsEvaluator.LastShownKey, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        // Iterates every value of the enum, so a milestone added to it is reset here too.
        foreach (BannerFeedbackContentMilestone milestone in Enum.GetValues(typeof(BannerFeedbackContentMilestone)))
        {
            _preferences.SetLong(BannerFeedbackConditionsEvaluator.CounterKey(milestone), 0);
        }

        _banner.Title = Strings.BannerFeedback_EnjoyingTheAppQuestionMark;
        _banner.Show();
    }

    public void HideFeedbackBanner()
    {
        _banner.Hide();
    }

    /// <summary>
    /// A user who wrote to us through the form is not asked again.
    /// </summary>
    public void UserProvidedFeedbackTroughAppForm()
    {
        _preferences.SetLong(BannerFeedbackConditionsEvaluator.FeedbackGivenKey, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    public void ProcessContentMilestone(BannerFeedbackContentMilestone contentMilestone)
    {
        var key = BannerFeedbackConditionsEvaluator.CounterKey(contentMilestone);
        // A missing key reads as 0, so the first OpenedPostDetail stores 1; the tenth meets the
        // threshold of 10 if the date check passes.
        _preferences.SetLong(key, _preferences.GetLong(key, 0) + 1);

        if (AreConditionsMet())
        {
            ShowFeedbackBanner();
        }
    }

    private async Task OnActionButtonClick(FeedbackOption option)
    {
        _log.TrackAction(nameof(BannerFeedbackService), "FeedbackBanner", new() { { "Option", option.ToString() } });
        HideFeedbackBanner();

        // Any other option, such as Maybe, only gets the hide above.
        switch (option)
        {
            case FeedbackOption.Yes:
                _rateUs.GoToReviewPage();
                break;
            case FeedbackOption.No:
                await _navigationService.Navigate<FeedbackViewModel, FeedbackViewModel.Parameters>(new FeedbackViewModel.Parameters
                {
                    FeedbackType = FeedbackType.GeneralFeedback
                });
                break;
        }
    }
}
