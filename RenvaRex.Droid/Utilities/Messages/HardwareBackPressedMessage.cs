/*
 * A payload-free MvvmCross messenger message; only its type and sender reach subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Droid.Utilities.Messages
{
    public class HardwareBackPressedMessage : MvxMessage
    {
        #region Constructors

        public HardwareBackPressedMessage(object sender) : base(sender)
        {
        }

        #endregion
    }
}
