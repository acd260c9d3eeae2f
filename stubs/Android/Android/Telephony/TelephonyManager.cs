// Stand-in for Mono.Android (no Android workload here): Android.Telephony.TelephonyManager; this machine has no SIM.
namespace Android.Telephony;

public class TelephonyManager : Java.Lang.Object
{
    internal TelephonyManager()
    {
    }

    public string SimCountryIso => string.Empty;
}
