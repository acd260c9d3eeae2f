using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    /// <summary>
    /// Sent when the user signs out, so that cached user data is dropped.
    /// </summary>
    public class LogoutMessage : MvxMessage
    {
        public LogoutMessage(object sender) : base(sender)
        {
        }
    }
}
