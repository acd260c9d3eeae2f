/*
 * The axis that catch statistics are grouped by, numbered 1 to 4.
 */
namespace RenvaRex.Core.Models.CatchStats
{
    public enum CatchStatsDimension
    {
        Species = 1,

        Method = 2,

        Gear = 3,

        Waters = 4,
    }
}
