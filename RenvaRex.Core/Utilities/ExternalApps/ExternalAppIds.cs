/*
 * Identifies ten external apps. AppleMaps is listed first, so it is 0 and the default of any unset
 * field.
 */
namespace RenvaRex.Core.Utilities.ExternalApps
{
    public enum ExternalAppIds
    {
        AppleMaps,
        GoogleMaps,
        Waze,
        TomTom,
        Twitter,
        Instagram,
        WhatsApp,
        Email,
        SMS,
        Facebook
    }
}
