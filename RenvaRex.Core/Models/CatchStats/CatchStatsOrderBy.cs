/*
 * Sort orders for catch statistics, starting at 1 with Count.
 */
namespace RenvaRex.Core.Models.CatchStats
{
    public enum CatchStatsOrderBy
    {
        Count = 1,
        
        AlphabeticalAsc,
        
        AlphabeticalDesc
    }
}
