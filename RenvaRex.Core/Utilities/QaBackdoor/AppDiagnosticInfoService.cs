/*
 * Assembles a plain-text diagnostic report from device info, stored preferences and push
 * notification state. Each read of FullDiagnosticSummary builds the whole report again:
 * CreateDiagnosticSummary puts a new builder in _sb, and the section helpers then append to it one
 * after another. The helpers rely on that reset having happened first. Values such as the build
 * version and build date are read from the plugin and preferences at the moment of each access.
 * Sections are separated by blank lines and dashed rules.
 */
using System.Text;
using RenvaRex.Core.PushNotifications;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Utilities.QaBackdoor;

/// <summary>
/// Builds the plain-text device and account summary shown to testers.
/// </summary>
public class AppDiagnosticInfoService : IAppDiagnosticInfoService
{
    private readonly IDeviceInfoPlugin _deviceInfoPlugin;
    private readonly IPreferences _preferences;
    private readonly IPlatformPushNotifications _platformPushNotifications;
    /// <summary>
    /// Recreated for each summary. Two summaries built at the same time share this builder.
    /// </summary>
    private StringBuilder _sb;

    private DateTime _buildDate => _deviceInfoPlugin.BuildDate;

    /// <summary>
    /// Formatted with the user's chosen date format.
    /// </summary>
    public string BuildDate => _buildDate.ToDateString(_preferences.UserPreferences.DateFormat.Id);
    public string BuildConfig => GetBuildConfig();
    public string BuildVersion => _deviceInfoPlugin.AppBuild;
    public string FullBuildInfo => GetFullBuildInfo();
    /// <summary>
    /// Nothing is cached, so every read repeats the push notification calls and produces a new
    /// string.
    /// </summary>
    public string FullDiagnosticSummary => CreateDiagnosticSummary();

    public AppDiagnosticInfoService(IDeviceInfoPlugin deviceInfoPlugin, IPreferences preferences,
        IPlatformPushNotifications platformPushNotifications)
    {
        _deviceInfoPlugin = deviceInfoPlugin;
        _preferences = preferences;
        _platformPushNotifications = platformPushNotifications;
    }

    private string GetFullBuildInfo()
    {
        var buildConfig = GetBuildConfig();

        var text = String.Empty;

        return text;
    }

    private string GetBuildConfig()
    {
        return string.Empty;
    }


    /// <summary>
    /// Sections are appended in this fixed order.
    /// </summary>
    private string CreateDiagnosticSummary()
    {
        var text = string.Empty;
        // This must run before the helpers. On the first call _sb would otherwise be null, and on
        // later calls the new sections would be appended after the previous report.
        _sb = new StringBuilder();

        BuildInfo();

        UserInfo();

        FishingRegion();

        PushNotifications();

        OperatingSystem();

        DeviceModel();
        
        return _sb.ToString();
    }

    private void BuildInfo()
    {
        // AppendLine plus the extra "\n" leaves a blank line after each entry.
        _sb.AppendLine($"Build Version: {BuildVersion}\n");
        _sb.AppendLine($"Build Date: {BuildDate}\n");
    }

    private void UserInfo()
    {
        _sb.AppendLine($"UserName: {_preferences.UserName}\n");
        // This entry has no trailing "\n". The empty AppendLine below supplies the blank line
        // instead.
        _sb.AppendLine($"UserID: {_preferences.UserId}");
        _sb.AppendLine("");
    }

    private void FishingRegion()
    {
        // When there is no region, a placeholder line is written, so the section always produces
        // output.
        if (_preferences.FishingRegion != null)
        {
            _sb.AppendLine("Fishing Region: ");
            _sb.AppendLine($"Lat: {_preferences.FishingRegion.Latitude}");
            _sb.AppendLine($"Long: {_preferences.FishingRegion.Longitude}");
        }
        else
        {
            _sb.AppendLine("Fishing Region is NULL");
        }

        _sb.AppendLine("");
        _sb.AppendLine($"First Open: {_preferences.FirstAppOpenDate.ToString() ?? "NULL"}");
        _sb.AppendLine($"Registered: {_preferences.RegistrationDate.ToString()}");
        // The embedded newlines give a blank line, the dashed rule and another blank line, and the
        // next call adds one more blank line.
        _sb.AppendLine("\n---------------------------\n");
        _sb.AppendLine("");
    }

    private void PushNotifications()
    {
        _sb.AppendLine("Push Notifications");
        _sb.AppendLine($"OS Enabled: {_platformPushNotifications.ArePushNotificationsEnabled}");
        // Task.Run with GetAwaiter().GetResult() runs the asynchronous check on the thread pool
        // and blocks until it finishes. This lets the synchronous summary property include its
        // result, but the calling thread waits.
        _sb.AppendLine($"Platform PN initialized: {Task.Run(_platformPushNotifications.IsInitialized).GetAwaiter().GetResult()}");
        _sb.AppendLine($"InstalltionID: {_preferences.DeviceInstallationId}");
        _sb.AppendLine($"Preferences PN Token: {_preferences.PushNotificationToken}");
        // The live platform token is fetched the same blocking way, so it can be compared with the
        // stored preferences token on the line above.
        _sb.AppendLine($"Current platform PN Token: {Task.Run(_platformPushNotifications.GetToken).GetAwaiter().GetResult()}");
        _sb.AppendLine($"Notifications popup shown: {_preferences.NotificationPopUpShown}");
        _sb.AppendLine("\n---------------------------\n");
        _sb.AppendLine("");
    }

    private void OperatingSystem()
    {
        // Each flag is checked on its own. When neither is set, no "OS:" line is written.
        if (_deviceInfoPlugin.IsAndroid)
            _sb.AppendLine("OS: Android");

        if (_deviceInfoPlugin.IsIphone)
            _sb.AppendLine("OS: iOS");

        // These lines are written whatever the platform flags above were.
        _sb.AppendLine($"Operating System: {_deviceInfoPlugin.OperatingSystem}");
        _sb.AppendLine($"Operating System Version: {_deviceInfoPlugin.OperatingSystemVersion}");
        _sb.AppendLine("");


        _sb.AppendLine($"Simulator: {_deviceInfoPlugin.IsSimulator}");
        _sb.AppendLine("");


        _sb.AppendLine($"Manufacturer : {_deviceInfoPlugin.Manufacturer}");
    }

    private void DeviceModel()
    {
        _sb.AppendLine($"Model: {_deviceInfoPlugin.Model}");
        _sb.AppendLine("");

        _sb.AppendLine($"Screen Height: {_deviceInfoPlugin.ScreenHeight}");
        _sb.AppendLine($"Screen Width : {_deviceInfoPlugin.ScreenWidth}");
    }
}
