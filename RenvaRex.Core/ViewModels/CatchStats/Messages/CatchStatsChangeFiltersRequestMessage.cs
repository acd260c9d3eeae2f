using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.CatchStats.Messages
{
    /// <summary>
    /// Asks the catch stats screen hosting the sender to open its filters.
    /// </summary>
    public class CatchStatsChangeFiltersRequestMessage : MvxMessage
    {
        public CatchStatsChangeFiltersRequestMessage(object sender)
            : base(sender)
        {
        }
    }
}
