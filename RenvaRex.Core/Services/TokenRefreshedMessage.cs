/*
 * Messenger message published after a token refresh, carrying only its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Services
{
    public class TokenRefreshedMessage : MvxMessage
    {
        public TokenRefreshedMessage(object sender) : base(sender)
        {
        }
    }
}
