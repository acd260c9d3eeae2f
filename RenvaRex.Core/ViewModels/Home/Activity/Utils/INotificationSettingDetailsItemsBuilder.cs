using System.Collections.Generic;
using RenvaRex.Core.Models.UserProfile;

namespace RenvaRex.Core.ViewModels.Home.Activity.Utils
{
    /// <summary>
    /// Builds the rows of one notification settings screen from the current settings.
    /// </summary>
    public interface INotificationSettingDetailsItemsBuilder
    {
        IEnumerable<NotificationSettingDetailsItemViewModel> Build(NotificationSettingsItemId notificationSettingsItemId, NotificationSettingsModel currentSettings);

        IEnumerable<NotificationSettingDetailsCommunityItemViewModel> Build(NotificationSettingsItemId notificationSettingsItemId,
            NotificationSettingsCommunityModel currentCommunitySettings,
            bool canChangeReceiveNotificationsOnRequestsToJoin = false);
    }
}
