/*
 * Registers the device for push notifications with the angler API and reads and writes the
 * account's notification settings, both global and per community. Register takes the installation
 * id from the injected IPreferences and posts it with the caller's token. The settings methods
 * take the installation id as a parameter instead. Every call passes an empty headers dictionary
 * rather than null. The settings methods return only Item1 of the response tuple.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.InterfaceServices;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    public class PushNotificationAppServerService : BaseRestApiService, IPushNotificationAppServerService
    {
        private readonly IPreferences _preferences;

        public PushNotificationAppServerService(INetworking networking, IRestApiService restApiService, IJsonService jsonService, IPreferences preferences) : base (networking, restApiService, jsonService)
        {
            _preferences = preferences;
        }

        public async Task<bool> Register(string token, DeviceType deviceType, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/pushnotifications/register";

            var pushReg = new PushNotificationRegister
            {
                InstallationId = _preferences.DeviceInstallationId,
                Token = token,
                Platform = (int)deviceType == 0 ? 1 : 2
            };

            await _restApiService.Post<object, PushNotificationRegister>(url, pushReg, new Dictionary<string, string>(), true, cancellationToken);

            // True is returned once the post completes; the response body is not read.
            return true;
        }

        public async Task<NotificationSettingsModel> GetSettings(string installationId, CancellationToken cancellationToken)
        {
            // installationId is put into the query without URL encoding.
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/notifications?installationId={installationId}";
            var response = await _restApiService.Get<NotificationSettingsModel>(url, new Dictionary<string, string>(), true, cancellationToken);

            return response.Item1;
        }

        public async Task<NotificationSettingsModel> PostSettings(NotificationSettingsModel notificationSettings, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/notifications";
            var response = await _restApiService.Post<NotificationSettingsModel, NotificationSettingsModel>(url, notificationSettings, new Dictionary<string, string>(), true, cancellationToken);

            return response.Item1;
        }

        public async Task<NotificationSettingsCommunityModel> GetCommunityNotificationSettings(string installationId, string communityId, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/notifications/community/{communityId}?installationId={installationId}";
            var response = await _restApiService.Get<NotificationSettingsCommunityModel>(url, new Dictionary<string, string>(), true, cancellationToken);

            return response.Item1;
        }

        public async Task<NotificationSettingsModel> PostCommunitySettings(NotificationSettingsCommunityModel communitySettings, CancellationToken cancellationToken)
        {
            // The community settings are posted to the route of their own Id, but the response is
            // read as the general NotificationSettingsModel.
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/notifications/community/{communitySettings.Id}";
            var response = await _restApiService.Post<NotificationSettingsModel, NotificationSettingsCommunityModel>(url, communitySettings, new Dictionary<string, string>(), true, cancellationToken);

            return response.Item1;
        }

        /// <summary>
        /// Private shape of the registration body; only Register creates it.
        /// </summary>
        private class PushNotificationRegister
        {
            public string InstallationId { get; set; }
            public string Token { get; set; }
            public int Platform { get; set; }
        }
    }
}
