// Stand-in for Mono.Android (no Android workload here): Android.Hardware.SensorManager; this machine has no sensors, so no readings give a rotation.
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

    public static bool GetRotationMatrix(float[] r, float[] i, float[] gravity, float[] geomagnetic) => false;

    public static float[] GetOrientation(float[] r, float[] values) => values;
}
