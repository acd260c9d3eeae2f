using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Messages
{
    /// <summary>
    /// Asks the host screen to enter or leave full screen.
    /// </summary>
    public class FullScreenChangeMessage : MvxMessage
    {
        public FullScreenChangeMessage(object sender, bool isFullScreen, bool animated)
            : base(sender)
        {
            IsFullScreen = isFullScreen;
            Animated = animated;
        }

        public bool IsFullScreen { get; }

        public bool Animated { get; }
    }
}
