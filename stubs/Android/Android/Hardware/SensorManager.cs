// Stand-in for Mono.Android (no Android workload here): Android.Hardware.SensorManager; this machine has no sensors.
namespace Android.Hardware;

public class SensorManager : Java.Lang.Object
{
    internal SensorManager()
    {
    }

    public Sensor GetDefaultSensor(SensorType type) => null;

    public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay samplingPeriodUs) => false;

    public void UnregisterListener(ISensorEventListener listener, Sensor sensor)
    {
    }
}
