// Stand-in for Mono.Android (no Android workload here): Android.Hardware.Sensor.
namespace Android.Hardware;

public sealed class Sensor : Java.Lang.Object
{
    Sensor()
    {
    }

    public SensorType Type { get; }
}
