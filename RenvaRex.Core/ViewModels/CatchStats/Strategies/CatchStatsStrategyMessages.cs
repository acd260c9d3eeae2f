/*
 * Messenger messages about catch stats strategies: one carries the Id of a bundle reported
 * invalid, and the other carries a changed ICatchStatsStrategyBundle.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.CatchStats.Strategies;

public class CatchStatsStrategyInvalidMessage : MvxMessage
{
    public string BundleId {get; set;}

    public CatchStatsStrategyInvalidMessage(object sender, string id) : base(sender)
    {
        BundleId = id;
    }
}

public class CatchStatsStrategyChangedMessage : MvxMessage
{
    public ICatchStatsStrategyBundle Bundle {get; set;}

    public CatchStatsStrategyChangedMessage(object sender, ICatchStatsStrategyBundle catchStatsStrategyBundle) : base(sender)
    {
        Bundle = catchStatsStrategyBundle;
    }
}
