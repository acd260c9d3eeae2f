/*
 * Defines push notification contracts. IPlatformPushNotifications covers the device side: the
 * token, the enabled flag, cloud registration and unregistration, and showing, scheduling and
 * removing local notifications. IPushNotificationManager is itself an
 * ICloudMessagingServerListener, so it receives incoming messages, opens, tokens and errors. It
 * also adds registration and settings calls that return INotificationSettingsModel or community
 * settings. IPushNotificationActionsService runs an action from message parameters and
 * deep-linking parameters, then takes a completion handler.
 */
using System.Collections.Generic;
using System.Threading;
using RenvaRex.Core.Models.UserProfile;
using System.Threading.Tasks;
using RenvaRex.Core.Utilities.DeepLinking;

namespace RenvaRex.Core.PushNotifications;

/// <summary>
/// iOS is 0, so default(DeviceType) is iOS.
/// </summary>
public enum DeviceType
{
    iOS = 0,
    Android = 1
}

public interface ICloudMessagingServerListener
{
    /// <summary>
    /// readBadgeData is true when callers leave it out.
    /// </summary>
    void OnMessageReceived(IDictionary<string, string> parameters, bool readBadgeData = true);
    /// <summary>
    /// initialScreen is HomeView when callers leave it out.
    /// </summary>
    void OnMessageOpened(IDictionary<string, string> parameters, 
        System.Action completionHandler, InitialScreen initialScreen = InitialScreen.HomeView);

    void OnToken(string token);
    void OnError(string error);
}

public interface IPlatformPushNotifications
{
    Task<string> GetToken();
    bool ArePushNotificationsEnabled { get; }
    DeviceType DeviceType { get; }
    Task RegisterOnCloudMessagingServerIfNeeded();
    Task UnregisterOnCloudMessagingServerIfNeeded();
    Task<bool> IsInitialized();
    void ShowNotification(string title, string body, IDictionary<string, string> data);
    string ScheduleNotification(string title, string body, string attachmentPath, string attachmentName, Dictionary<string, string> extraTracking, System.TimeSpan delay);
    void RemoveNotification(string id);
}

/// <summary>
/// Because it inherits the listener members, one manager instance can serve wherever an
/// ICloudMessagingServerListener is expected.
/// </summary>
public interface IPushNotificationManager : ICloudMessagingServerListener
{
    void OnLocalMessageOpened(IDictionary<string, string> parameters);
    Task RegisterIfNeeded(CancellationToken cancellationToken);

    /// <summary>
    /// hasCalledRegisterOnCloudMessagingServer is false when callers leave it out.
    /// </summary>
    Task Register(CancellationToken cancellationToken, bool hasCalledRegisterOnCloudMessagingServer = false);

    Task<INotificationSettingsModel> PostSettings(INotificationSettingsModel notificationSettingsModel,
        CancellationToken cancellationToken = default);

    Task<INotificationSettingsModel> GetSettings(CancellationToken cancellationToken = default);

    Task<NotificationSettingsCommunityModel> GetCommunityNotificationSettings(string communityId,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The general settings model is optional here and is null when left out.
    /// </summary>
    Task<INotificationSettingsModel> PostCommunitySettings(NotificationSettingsCommunityModel communitySettings,
        INotificationSettingsModel notificationSettingsModel = null, CancellationToken cancellationToken = default);
}

public interface IPushNotificationActionsService
{
    void ExecuteAction(IDictionary<string, string> parameters,
        Dictionary<string, string> deepLinkingParameters,
        System.Action completionHandler,
        CancellationToken token);
}
