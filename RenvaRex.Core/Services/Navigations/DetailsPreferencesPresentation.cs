/*
 * Two presentation choices: Navigation is 0 and so the default, and BottomSheet is 1.
 */
namespace RenvaRex.Core.Services.Navigations;

public enum DetailsPreferencesPresentation
{
    Navigation,
    BottomSheet
}
