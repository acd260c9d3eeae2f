/*
 * Lists connection kinds, and None is 0, so an unset value reads as None.
 */
namespace RenvaRex.Core.Enums
{
    public enum MobileConnectionType
    {
        None = 0,
        G2 = 1,
        G3 = 2,
        LTE = 3
    }
}
