using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Contracts.Entries
{
    /// <summary>
    /// Asks the screen that hosts post creation to show its create-post popup.
    /// </summary>
    public class ShowCreatePostPopupMessage : MvxMessage
    {
        public ShowCreatePostPopupMessage(object sender) : base(sender)
        {
        }
    }
}
