using System;
using System.IO;
using System.Linq;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using AndroidX.Core.Content;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// The screen, device, locale and app build as Android reports them. Screen sizes in points are
    /// pixels divided by the display density. Android gives no device owner's name, and the phone
    /// number only with a permission the app does not ask for, so those read null. The badge count
    /// is kept for the session, as launchers have no common badge API.
    /// </summary>
    public class DeviceInfoPlugin : IDeviceInfoPlugin
    {
        private const string DatabaseFileName = "renvarex.db3";

        private static Context Context => Android.App.Application.Context;

        private static Android.Util.DisplayMetrics DisplayMetrics => Context.Resources.DisplayMetrics;

        private static PackageInfo PackageInfo => Context.PackageManager.GetPackageInfo(Context.PackageName, 0);

        public float ScreenScale => DisplayMetrics.Density;

        public int ScreenHeight => (int)(ScreenHeightPx / ScreenScale);

        public int ScreenWidth => (int)(ScreenWidthPx / ScreenScale);

        public int ScreenHeightPx => DisplayMetrics.HeightPixels;

        public int ScreenWidthPx => DisplayMetrics.WidthPixels;

        public string DeviceOwnerFullName => null;

        public string DeviceOwnerFirstName => null;

        public string DeviceOwnerLastName => null;

        public string Manufacturer => Build.Manufacturer;

        public string Model => Build.Model;

        public string OperatingSystem => "Android";

        public string OperatingSystemVersion => Build.VERSION.Release;

        /// <summary>
        /// For example en-US.
        /// </summary>
        public string LocaleCode => Java.Util.Locale.Default.ToString().Replace("_", "-");

        /// <summary>
        /// The SIM's country, else the locale's, in capitals (for example US).
        /// </summary>
        public string CountryCode
        {
            get
            {
                var simCountry = (Context.GetSystemService(Context.TelephonyService) as TelephonyManager)?.SimCountryIso;
                var country = string.IsNullOrEmpty(simCountry) ? Java.Util.Locale.Default.Country : simCountry;
                return country?.ToUpperInvariant();
            }
        }

        /// <summary>
        /// The calling code of CountryCode, for example +1; null for an unknown country.
        /// </summary>
        public string CountryCallingCode
        {
            get
            {
                var countryCode = CountryCode;
                return CountryCodeList.AllCountries.FirstOrDefault(c => string.Equals(c.Id, countryCode, StringComparison.OrdinalIgnoreCase))?.CallCode;
            }
        }

        public bool IsFrontCameraAvailable => Context.PackageManager.HasSystemFeature(PackageManager.FeatureCameraFront);

        public bool IsRearCameraAvailable => Context.PackageManager.HasSystemFeature(PackageManager.FeatureCamera);

        public bool IsSimulator =>
            Build.Fingerprint.StartsWith("generic", StringComparison.OrdinalIgnoreCase)
            || Build.Fingerprint.Contains("emulator", StringComparison.OrdinalIgnoreCase)
            || Build.Model.Contains("Emulator", StringComparison.OrdinalIgnoreCase)
            || Build.Model.Contains("Android SDK built for", StringComparison.OrdinalIgnoreCase);

        public bool IsAndroid => true;

        public bool IsIphone => false;

        public bool IsAddressBookAccessGranted => ContextCompat.CheckSelfPermission(Context, Manifest.Permission.ReadContacts) == Permission.Granted;

        public string PhoneNumber => null;

        /// <summary>
        /// The app's database file in its private files folder.
        /// </summary>
        public string SQLitePath => Path.Combine(Context.FilesDir.AbsolutePath, DatabaseFileName);

        public string AppBuild => PackageInfo.LongVersionCode.ToString();

        public string AppVersion => PackageInfo.VersionName;

        public int BadgeCount { get; set; }

        /// <summary>
        /// When this build of the app was installed or last updated, in UTC.
        /// </summary>
        public DateTime BuildDate => DateTimeOffset.FromUnixTimeMilliseconds(PackageInfo.LastUpdateTime).UtcDateTime;
    }
}
