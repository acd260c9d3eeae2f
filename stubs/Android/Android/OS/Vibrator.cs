// Stand-in for Mono.Android (no Android workload here): Android.OS.Vibrator; there is no motor, so vibrating does nothing.
namespace Android.OS;

public class Vibrator : Java.Lang.Object
{
    public virtual void Vibrate(long milliseconds)
    {
    }

    public virtual void Vibrate(VibrationEffect vibe)
    {
    }
}
