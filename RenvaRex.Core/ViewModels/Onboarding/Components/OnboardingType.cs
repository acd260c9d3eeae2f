/*
 * The kinds of onboarding flow; DiscoverMap is the default value.
 */
namespace RenvaRex.Core.ViewModels.Onboarding.Components;

public enum OnboardingType
{
    DiscoverMap,
    MapModesCreation,
    WaypointsImport
}
