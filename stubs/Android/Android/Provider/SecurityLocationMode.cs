// Stand-in for Mono.Android (no Android workload here): Android.Provider.SecurityLocationMode.
namespace Android.Provider;

public enum SecurityLocationMode
{
    Off = 0,
    SensorsOnly = 1,
    BatterySaving = 2,
    HighAccuracy = 3,
}
