/*
 * Signals that the stored own-page list changed and carries only its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.FAPages.Utils
{
    public class MyFAPagesCacheChangedMessage : MvxMessage
    {
        public MyFAPagesCacheChangedMessage(object sender) : base(sender)
        {
        }
    }
}
