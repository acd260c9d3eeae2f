/*
 * Reports device and app facts: screen size both plain and in pixels with its scale, owner names,
 * manufacturer, model and OS, locale and country codes, camera and simulator flags, platform
 * checks, address-book access, phone number, SQLite path, app version, build and build date.
 */
namespace RenvaRex.Core.Services;

public interface IDeviceInfoPlugin
{
    float ScreenScale { get; }
    int ScreenHeight { get; }
    int ScreenWidth { get; }
    int ScreenHeightPx { get; }
    int ScreenWidthPx { get; }
    string DeviceOwnerFullName { get; }
    string DeviceOwnerFirstName { get; }
    string DeviceOwnerLastName { get; }
    string Manufacturer { get; }
    string Model { get; }
    string OperatingSystem { get; }
    string OperatingSystemVersion { get; }
    string LocaleCode { get; }
    string CountryCode { get; }
    string CountryCallingCode { get; }
    bool IsFrontCameraAvailable { get; }
    bool IsRearCameraAvailable { get; }
    bool IsSimulator { get; }
    bool IsAndroid { get; }
    bool IsIphone { get; }
    bool IsAddressBookAccessGranted { get; }
    string PhoneNumber { get; }
    string SQLitePath { get; }

    string AppBuild { get; }
    string AppVersion { get; }

    /// <summary>
    /// BadgeCount is the only member here that can be set.
    /// </summary>
    int BadgeCount { get; set; }
    
    DateTime BuildDate { get; }
}
