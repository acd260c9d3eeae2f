/*
 * Defines an MvvmCross messenger message with no payload, carrying only the sender passed to the
 * base constructor.
 */
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages.Notifications
{
    public class NotificationsSettingsCommunitiesUpdatedMessage : MvxMessage
    {
        public NotificationsSettingsCommunitiesUpdatedMessage(object sender)
            : base(sender)
        {
        }
    }
}
