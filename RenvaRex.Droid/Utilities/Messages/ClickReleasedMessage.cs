/*
 * An MvvmCross messenger message with no payload; subscribers learn only the sender and the
 * message type.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Droid.Utilities.Messages
{
    public class ClickReleasedMessage : MvxMessage
    {
        #region Constructors

        public ClickReleasedMessage(object sender) : base(sender)
        {
        }

        #endregion
    }
}
