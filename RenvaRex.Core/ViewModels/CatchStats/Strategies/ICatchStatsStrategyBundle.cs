/*
 * Marks a catch statistics strategy bundle, identified only by a string Id.
 */
namespace RenvaRex.Core.ViewModels.CatchStats.Strategies;

public interface ICatchStatsStrategyBundle
{
    public string Id { get; }
}
