/*
 * The action of an onboarding button; Next is the first member, so it is the default.
 */
namespace RenvaRex.Core.ViewModels.Onboarding.Components;

public enum OnboardingActionType
{
    Next,
    Dismiss,
    ExecuteAction,
}
