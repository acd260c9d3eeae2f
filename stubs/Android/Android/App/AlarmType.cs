// Stand-in for Mono.Android (no Android workload here): Android.App.AlarmType.
namespace Android.App;

public enum AlarmType
{
    RtcWakeup = 0,
}
