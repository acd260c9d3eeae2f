/*
 * An MvvmCross messenger message with no payload beyond its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    public class LayerChangedMessage : MvxMessage
    {
        public LayerChangedMessage(object sender)
            : base(sender)
        {
        }

    }
}
