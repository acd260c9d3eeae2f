/*
 * MvvmCross messenger message that carries only its sender, no other data.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Anglers.Messages
{
    public class NavigateToGearMessage : MvxMessage
    {
        public NavigateToGearMessage(object sender)
            : base(sender)
        {

        }
    }
}
