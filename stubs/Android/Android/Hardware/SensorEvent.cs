// Stand-in for Mono.Android (no Android workload here): Android.Hardware.SensorEvent.
namespace Android.Hardware;

public class SensorEvent : Java.Lang.Object
{
    SensorEvent()
    {
    }

    public Sensor Sensor { get; }

    public IList<float> Values { get; } = new List<float>();

    public SensorStatus Accuracy { get; }
}
