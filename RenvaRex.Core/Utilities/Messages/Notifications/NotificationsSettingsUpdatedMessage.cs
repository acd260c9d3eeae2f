using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Utilities.Messages.Notifications
{
    /// <summary>
    /// Carries no data beyond its sender; subscribers only learn that notification settings
    /// changed.
    /// </summary>
    public class NotificationsSettingsUpdatedMessage : MvxMessage
    {
        public NotificationsSettingsUpdatedMessage(object sender)
            : base(sender)
        {
        }
    }
}
