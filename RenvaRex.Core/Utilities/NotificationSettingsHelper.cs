/*
 * Turns a notification settings model and one flag into a display label by checking whether that
 * flag is set in the email and mobile flag sets. It then picks one localized string for each of
 * the four on/off combinations.
 */
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Utilities
{
    public class NotificationSettingsHelper : INotificationSettingsHelper
    {
        public string ToDisplay(NotificationSettingsModel notificationSettings, NotificationSettingFlag flag)
        {
            // A null model counts as neither channel enabled, so it shows the Off label.
            if (notificationSettings == null)
            {
                return ToDisplay(false, false);
            }

            return ToDisplay(notificationSettings.EmailSettingsFlags.HasFlag(flag), notificationSettings.MobileSettingsFlags.HasFlag(flag));
        }

        string ToDisplay(bool hasEmail, bool hasPush)
        {
            if (hasEmail)
            {
                return hasPush ? Strings.Email + ", " + Strings.Push : Strings.EmailOnly;
            }

            return hasPush ? Strings.PushOnly : Strings.Off;
        }
    }
}
