// Stand-in for Mono.Android (no Android workload here): Android.Hardware.SensorEvent.
namespace Android.Hardware;

public class SensorEvent : Java.Lang.Object
{
    SensorEvent()
    {
    }
}
