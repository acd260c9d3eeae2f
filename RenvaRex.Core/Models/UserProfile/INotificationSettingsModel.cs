/*
 * Models notification settings. Email and mobile flags are string-to-bool dictionaries, kept next
 * to Sections, the platform and the registration state. Clone returns another
 * INotificationSettingsModel. AreMobileNotificationsActive is read-only, while the
 * initially-active flag can be set.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Models.UserProfile;

public interface INotificationSettingsModel
{
    string InstallationId { get; set; }
    Dictionary<string, bool> EmailFlags { get; set; }
    Dictionary<string, bool> MobileFlags { get; set; }
    IEnumerable<NotificationSettingSection> Sections { get; set; }
    int Platform { get; set; }
    bool IsMobileRegistered { get; set; }
    bool AreMobileNotificationsInitiallyActive { get; set; }
    bool AreMobileNotificationsActive { get; }

    INotificationSettingsModel Clone();
    void FromSectionsToDictionary();
    void UpdateAreMobileNotificationsInitiallyActive();
}
