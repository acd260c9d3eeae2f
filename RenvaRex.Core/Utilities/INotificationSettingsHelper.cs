using RenvaRex.Core.Models.UserProfile;

namespace RenvaRex.Core.Utilities
{
    /// <summary>
    /// Describes a notification setting's email and push state for display.
    /// </summary>
    public interface INotificationSettingsHelper
    {
        string ToDisplay(NotificationSettingsModel notificationSettings, NotificationSettingFlag flag);
    }
}
