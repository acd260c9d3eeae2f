using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.CatchStats.Messages
{
    /// <summary>
    /// Sent after the user changed a highlight (an entry of a dimension or a month) on the catch
    /// stats screen; the sender holds the new highlights.
    /// </summary>
    public class CatchStatsHighlightChangedMessage : MvxMessage
    {
        public CatchStatsHighlightChangedMessage(object sender)
            : base(sender)
        {
        }
    }
}
