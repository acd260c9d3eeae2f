/*
 * Values are implicit: Portrait is 0 and the default, Landscape is 1, and Unknown is 2.
 */
namespace RenvaRex.Core.Enums
{
    public enum ImageOrientation
    {
        Portrait,

        Landscape,

        Unknown
    }
}
