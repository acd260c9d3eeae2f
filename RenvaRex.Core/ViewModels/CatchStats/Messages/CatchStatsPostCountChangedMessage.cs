using RenvaRex.Core.Models.CatchStats;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.CatchStats.Messages
{
    /// <summary>
    /// Sent when the number of posts matching the catch stats query was reloaded.
    /// </summary>
    public class CatchStatsPostCountChangedMessage : MvxMessage
    {
        public CatchStatsPostCountChangedMessage(object sender, CatchStatsCount postCount)
            : base(sender)
        {
            PostCount = postCount;
        }

        public CatchStatsCount PostCount { get; }
    }
}
