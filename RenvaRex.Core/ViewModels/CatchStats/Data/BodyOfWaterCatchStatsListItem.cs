/*
 * A catch stats row for a body of water: the base row's counts, plus location and distance texts
 * for callers to set, tagged as a body-of-water entity.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Waters;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

public class BodyOfWaterCatchStatsListItem : CatchStatsListItem, IBodyOfWaterListItem, IIdentifiableEntityType
{
    public BodyOfWaterCatchStatsListItem(BodyOfWaterCatchStatsModel model) : base(model)
    {
    }

    public string LocationAsString { get; set; }
    public string DistanceAsString { get; set; }
    public EntityType Type => EntityType.BodyOfWater;
}
