/*
 * CatchesOnly is 0 and NoCatches is 1, so an unset value is CatchesOnly.
 */
namespace RenvaRex.Core.Enums
{
    public enum WaterActivity
    {
        CatchesOnly,
        NoCatches
    }
}
