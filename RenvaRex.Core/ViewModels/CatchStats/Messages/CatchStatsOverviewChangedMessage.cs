using RenvaRex.Core.Models.CatchStats;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.CatchStats.Messages
{
    /// <summary>
    /// Sent when the catch stats overview was reloaded; Overview is null while it reloads.
    /// </summary>
    public class CatchStatsOverviewChangedMessage : MvxMessage
    {
        public CatchStatsOverviewChangedMessage(object sender, CatchStatsOverview overview)
            : base(sender)
        {
            Overview = overview;
        }

        public CatchStatsOverview Overview { get; }
    }
}
