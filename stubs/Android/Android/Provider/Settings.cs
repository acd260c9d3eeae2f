// Stand-in for Mono.Android (no Android workload here): Android.Provider.Settings; no setting is stored here, so reads give 0/null (location off).
namespace Android.Provider;

public sealed partial class Settings : Java.Lang.Object
{
    public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";

    public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
}
