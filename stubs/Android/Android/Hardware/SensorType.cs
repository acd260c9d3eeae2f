// Stand-in for Mono.Android (no Android workload here): Android.Hardware.SensorType.
namespace Android.Hardware;

public enum SensorType
{
    Accelerometer = 1,
    MagneticField = 2,
}
