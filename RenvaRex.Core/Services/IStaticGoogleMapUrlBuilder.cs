/*
 * Builds a static Google map URL from optional coordinates and a map type.
 */
namespace RenvaRex.Core.Services
{
    public interface IStaticGoogleMapUrlBuilder
    {
        string Build(double? lat, double? lon, string mapType);
    }
}
