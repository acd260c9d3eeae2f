// Stand-in for Mono.Android (no Android workload here): Android.Hardware.SensorStatus.
namespace Android.Hardware;

public enum SensorStatus
{
    NoContact = -1,
    Unreliable = 0,
    AccuracyLow = 1,
    AccuracyMedium = 2,
    AccuracyHigh = 3,
}
