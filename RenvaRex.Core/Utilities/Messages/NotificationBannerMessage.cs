using RenvaRex.Core.Utilities.Banners;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages
{
    /// <summary>
    /// Sent when a notification banner is shown (IsShown true) or hidden, with the banner's data.
    /// </summary>
    public class NotificationBannerMessage : MvxMessage
    {
        public NotificationBannerMessage(object sender, bool isShown, NotificationBanner.Type type, Dictionary<string, string> data)
            : base(sender)
        {
            IsShown = isShown;
            Type = type;
            Data = data;
        }

        public bool IsShown { get; }

        public NotificationBanner.Type Type { get; }

        public Dictionary<string, string> Data { get; }
    }
}
