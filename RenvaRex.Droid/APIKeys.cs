/*
 * Exposes the Google Maps API key as a compile-time string constant.
 */
namespace RenvaRex.Droid
{
    public static class APIKeys
    {
        public const string MapsApiKey = "YOUR_GOOGLE_MAPS_API_KEY";
    }
}
