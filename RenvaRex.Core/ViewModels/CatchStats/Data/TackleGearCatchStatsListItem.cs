/*
 * A catch stats row for tackle gear that also keeps the model's category id and is tagged as a
 * TackleGear entity.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.CatchStats.Data;

public class TackleGearCatchStatsListItem : CatchStatsListItem, IIdentifiableEntityType
{
    public TackleGearCatchStatsListItem(TackleGearCatchStatsModel model) : base(model)
    {
        CategoryId = model.Category;
    }

    public int CategoryId { get; }
    public EntityType Type => EntityType.TackleGear;
}
