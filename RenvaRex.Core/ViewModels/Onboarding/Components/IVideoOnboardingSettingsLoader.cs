/*
 * Supplies onboarding settings for each type. The action button text and type are computed from
 * the page index and page count as well as the type.
 */
namespace RenvaRex.Core.ViewModels.Onboarding.Components;

public interface IVideoOnboardingSettingsLoader
{
    List<Maps.OnboardingPage> GetOnboardingPages(OnboardingType type);
    bool ShouldTrack(OnboardingType type);
    string GetViewNameForScreenTracking(OnboardingType type);
    string GetActionButtonText(OnboardingType type, int index, int pageCount);
    OnboardingActionType GetActionButtonType(OnboardingType type, int index, int pageCount);
}
