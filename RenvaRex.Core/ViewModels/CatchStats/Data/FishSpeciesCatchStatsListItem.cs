/*
 * A catch stats row for a fish species, tagged with the FishSpecies entity type and adding nothing
 * else.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

public class FishSpeciesCatchStatsListItem : CatchStatsListItem, IIdentifiableEntityType
{
    public FishSpeciesCatchStatsListItem(FishSpeciesCatchStatsModel model) : base(model)
    {
    }

    public EntityType Type => EntityType.FishSpecies;
}
