/*
 * Lists media kinds numbered 1 to 3, so the default value 0 matches none.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum MediaTypes
    {
        Photo = 1,
        Video = 2,
        Giphy = 3,
    }
}
