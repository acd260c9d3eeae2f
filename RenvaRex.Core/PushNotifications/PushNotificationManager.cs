/*
 * Connects platform push events, the stored preferences and the app server. Token callbacks save
 * the token in preferences. Register and RegisterIfNeeded later read that token back, or ask the
 * platform for one, and then register the installation with the server. Settings calls attach the
 * stored installation id, and every settings model loaded from the server has its initial push
 * state recorded. Opened messages go to a deep-link navigator taken from the MvvmCross container,
 * and nothing awaits that navigation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using RenvaRex.Core.InterfaceServices;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.DeepLinking;

namespace RenvaRex.Core.PushNotifications;

/// <summary>
/// The app's side of push notifications: keeps the platform's push token, registers this
/// installation with the app server, reads and saves the notification settings kept there, sets the
/// badge from a message's "badge" value and opens the screens an opened message links to.
/// </summary>
public class PushNotificationManager : IPushNotificationManager
{
    /// <summary>
    /// The message key whose integer value becomes the device badge count.
    /// </summary>
    private const string BadgeKey = "badge";

    private readonly IPushNotificationAppServerService _appServerService;
    private readonly IPlatformPushNotifications _platformPushNotifications;
    private readonly IPreferences _preferences;
    private readonly IDeviceInfoPlugin _deviceInfo;
    private readonly ILog _log;

    public PushNotificationManager(
        IPushNotificationAppServerService appServerService,
        IPlatformPushNotifications platformPushNotifications,
        IPreferences preferences,
        IDeviceInfoPlugin deviceInfo,
        ILog log)
    {
        _appServerService = appServerService;
        _platformPushNotifications = platformPushNotifications;
        _preferences = preferences;
        _deviceInfo = deviceInfo;
        _log = log;
    }

    /// <summary>
    /// Signed in means a non-empty access token is stored. This check gates the registrations
    /// started by OnToken and RegisterIfNeeded.
    /// </summary>
    private bool IsSignedIn => !string.IsNullOrEmpty(_preferences.AccessToken);

    public void OnMessageReceived(IDictionary<string, string> parameters, bool readBadgeData = true)
    {
        // The badge is left unchanged when readBadgeData is false, when parameters is null, when
        // there is no "badge" key, or when the value is not an integer such as "abc". A value of
        // "3" sets the badge to 3.
        if (readBadgeData && parameters != null && parameters.TryGetValue(BadgeKey, out var badge) && int.TryParse(badge, out var count))
        {
            _deviceInfo.BadgeCount = count;
        }
    }

    public void OnMessageOpened(IDictionary<string, string> parameters, Action completionHandler, InitialScreen initialScreen = InitialScreen.HomeView)
    {
        // Not awaited. Only InitialScreen.Skip makes the navigator skip the home screen, and the
        // handler runs once navigation ends or fails.
        _ = OpenAsync(parameters, initialScreen == InitialScreen.Skip, completionHandler);
    }

    public void OnLocalMessageOpened(IDictionary<string, string> parameters)
    {
        _ = OpenAsync(parameters, false, null);
    }

    /// <summary>
    /// A new token is kept and, while someone is signed in, registered with the app server.
    /// </summary>
    public void OnToken(string token)
    {
        // Empty tokens and repeats of the stored token are ignored, so repeated platform callbacks
        // do not register again.
        if (string.IsNullOrEmpty(token) || token == _preferences.PushNotificationToken)
        {
            return;
        }

        // The token is stored even when no one is signed in, so a later Register finds it without
        // asking the platform.
        _preferences.PushNotificationToken = token;
        if (IsSignedIn)
        {
            // Nothing awaits this call, so RegisterTokenAsync logs its failures instead of
            // throwing them.
            _ = RegisterTokenAsync(token, CancellationToken.None);
        }
    }

    public void OnError(string error)
    {
        _log.Error(error);
    }

    /// <summary>
    /// Registers only while someone is signed in and the platform lets the app notify.
    /// </summary>
    public Task RegisterIfNeeded(CancellationToken cancellationToken)
    {
        if (!IsSignedIn || !_platformPushNotifications.ArePushNotificationsEnabled)
        {
            return Task.CompletedTask;
        }

        return Register(cancellationToken);
    }

    public async Task Register(CancellationToken cancellationToken, bool hasCalledRegisterOnCloudMessagingServer = false)
    {
        // Callers that have already registered with the cloud messaging server pass true to skip
        // this step.
        if (!hasCalledRegisterOnCloudMessagingServer)
        {
            await _platformPushNotifications.RegisterOnCloudMessagingServerIfNeeded();
        }

        // The stored token comes first, and the platform is asked only when none is stored. If
        // both are empty, the server is never called.
        var token = _preferences.PushNotificationToken;
        if (string.IsNullOrEmpty(token))
        {
            token = await _platformPushNotifications.GetToken();
        }

        if (string.IsNullOrEmpty(token))
        {
            return;
        }

        _preferences.PushNotificationToken = token;
        // Unlike in RegisterTokenAsync, failures here reach the caller.
        await _appServerService.Register(token, _platformPushNotifications.DeviceType, cancellationToken);
    }

    public async Task<INotificationSettingsModel> PostSettings(INotificationSettingsModel notificationSettingsModel, CancellationToken cancellationToken = default)
    {
        // A NotificationSettingsModel argument is itself changed below. Other implementations are
        // cloned first, and the clone must be a NotificationSettingsModel for the cast to succeed.
        var settings = notificationSettingsModel as NotificationSettingsModel ?? (NotificationSettingsModel)notificationSettingsModel.Clone();
        settings.InstallationId = _preferences.DeviceInstallationId;
        // Rebuilds the email and mobile flag maps from the sections, so the maps that are posted
        // match the edited settings.
        settings.FromSectionsToDictionary();
        return Loaded(await _appServerService.PostSettings(settings, cancellationToken));
    }

    public async Task<INotificationSettingsModel> GetSettings(CancellationToken cancellationToken = default)
    {
        return Loaded(await _appServerService.GetSettings(_preferences.DeviceInstallationId, cancellationToken));
    }

    public Task<NotificationSettingsCommunityModel> GetCommunityNotificationSettings(string communityId, CancellationToken cancellationToken = default)
    {
        return _appServerService.GetCommunityNotificationSettings(_preferences.DeviceInstallationId, communityId, cancellationToken);
    }

    public async Task<INotificationSettingsModel> PostCommunitySettings(NotificationSettingsCommunityModel communitySettings, INotificationSettingsModel notificationSettingsModel = null, CancellationToken cancellationToken = default)
    {
        // Overwrites the general sections of the passed community model, with null when no general
        // model is given.
        communitySettings.GeneralSections = notificationSettingsModel?.Sections;
        return Loaded(await _appServerService.PostCommunitySettings(communitySettings, cancellationToken));
    }

    /// <summary>
    /// Settings as the server holds them; whether push was on is remembered as they arrive.
    /// </summary>
    private static INotificationSettingsModel Loaded(NotificationSettingsModel settings)
    {
        // Records whether push is on in the server's copy as the initial state. A null result
        // passes through unchanged.
        settings?.UpdateAreMobileNotificationsInitiallyActive();
        return settings;
    }

    private async Task RegisterTokenAsync(string token, CancellationToken cancellationToken)
    {
        try
        {
            await _appServerService.Register(token, _platformPushNotifications.DeviceType, cancellationToken);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// The navigator is taken when a message is opened, as it needs the screens to be up.
    /// </summary>
    private async Task OpenAsync(IDictionary<string, string> parameters, bool skipHome, Action completionHandler)
    {
        try
        {
            // Nothing navigates when parameters is null or no navigator is registered. Errors,
            // including the navigator's, are logged rather than thrown.
            if (parameters != null && Mvx.IoCProvider.TryResolve<IDeepLinkingNavigator>(out var navigator))
            {
                await navigator.Navigate(parameters, skipHome);
            }
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
        finally
        {
            // Runs on every path, so the caller's handler is invoked even when navigation fails.
            completionHandler?.Invoke();
        }
    }
}
