/*
 * A catch stats row for a technique, adding nothing to the base row.
 */
using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

public class TechniqueCatchStatsListItem : CatchStatsListItem
{
    public TechniqueCatchStatsListItem(TechniqueCatchStatsModel model) : base(model)
    {
    }
}
