// Stand-in for Mono.Android (no Android workload here): Android.Hardware.ISensorEventListener.
using Android.Runtime;

namespace Android.Hardware;

public interface ISensorEventListener : IJavaObject
{
    void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy);

    void OnSensorChanged(SensorEvent e);
}
