namespace RenvaRex.Core.ViewModels.CatchStats.Strategies;

/// <summary>
/// Creates the strategy that serves a bundle.
/// </summary>
public interface ICatchStatsStrategyFactory
{
    ICatchStatsStrategy Create(ICatchStatsStrategyBundle bundle);
}
