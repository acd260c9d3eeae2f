/*
 * Lists the kinds of onboarding step, numbered from 1: option selection or fishing region
 * selection.
 */
namespace RenvaRex.Core.Models.Registration;

public enum OnboardingStepType
{
    OptionSelection = 1,
    FishingRegionSelection = 2,
}
