/*
 * Values are implicit: Image is 0 and the default, and Text is 1.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum DirectionIndicatorType
    {
        Image,
        Text
    }
}
