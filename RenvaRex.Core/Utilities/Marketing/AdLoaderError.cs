/*
 * Ad loader failure kinds: NoMoreAds, which is the default, or Other.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public enum AdLoaderError
    {
        NoMoreAds,
        Other,
    }
}
