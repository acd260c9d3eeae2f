/*
 * Declares the server calls for push notifications: registering this device's token with its
 * device type, and reading or writing notification settings, both general and per community, found
 * by installation id. Every call returns a task and takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.PushNotifications;

namespace RenvaRex.Core.InterfaceServices
{
    /// <summary>
    /// Push registration of this device and the notification settings kept by the server.
    /// </summary>
    public interface IPushNotificationAppServerService
    {
        Task<bool> Register(string token, DeviceType deviceType, CancellationToken cancellationToken);

        Task<NotificationSettingsModel> GetSettings(string installationId, CancellationToken cancellationToken);

        Task<NotificationSettingsModel> PostSettings(NotificationSettingsModel notificationSettings, CancellationToken cancellationToken);

        Task<NotificationSettingsCommunityModel> GetCommunityNotificationSettings(string installationId, string communityId, CancellationToken cancellationToken);

        /// <summary>
        /// Posting a community's settings answers with the general settings model, not the
        /// community one.
        /// </summary>
        Task<NotificationSettingsModel> PostCommunitySettings(NotificationSettingsCommunityModel communitySettings, CancellationToken cancellationToken);
    }
}
