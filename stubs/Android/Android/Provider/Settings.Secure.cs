// Stand-in for Mono.Android (no Android workload here): Android.Provider.Settings.Secure.
using Android.Content;

namespace Android.Provider;

public sealed partial class Settings
{
    public sealed class Secure : Java.Lang.Object
    {
        public const string LocationMode = "location_mode";
        public const string LocationProvidersAllowed = "location_providers_allowed";

        /// <summary>
        /// Always 0 here; Android returns the stored setting and throws SettingNotFoundException
        /// when it is missing.
        /// </summary>
        public static int GetInt(ContentResolver cr, string name) => 0;

        public static string GetString(ContentResolver resolver, string name) => null;
    }
}
