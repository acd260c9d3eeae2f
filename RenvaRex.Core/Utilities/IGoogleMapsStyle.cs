/*
 * Supplies a Google Maps style both as URL-ready text and as JSON.
 */
namespace RenvaRex.Core.Utilities
{
    public interface IGoogleMapsStyle
    {
        string GetStyleForUrl();
        string GetJson();
    }
}
