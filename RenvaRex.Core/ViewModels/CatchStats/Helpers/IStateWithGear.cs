/*
 * Lets a state object hold the last tackle gear statistics model, which may be null.
 */
using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers;

public interface IStateWithGear
{
    TackleGearCatchStatsModel? LastGear { get; set; }
}
