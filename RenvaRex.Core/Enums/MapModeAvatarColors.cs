/*
 * Numbers the avatar color choices from 0 to 9, and Default is 0, so an unset value selects
 * Default.
 */
namespace RenvaRex.Core.Enums
{
    public enum MapModeAvatarColors
    {
        Default = 0,
        CFFAB40 = 1,
        C97C25E = 2,
        CBE97FF = 3,
        CFD8383 = 4,
        CBA9C91 = 5,
        C82B4FF = 6,
        C06CABE = 7,
        C38F599 = 8, 
        CDCCA00 = 9
    }
}
