// Stand-in for Mono.Android (no Android workload here): Android.OS.VibrationEffect.
namespace Android.OS;

public class VibrationEffect : Java.Lang.Object
{
    public const int DefaultAmplitude = -1;

    public static VibrationEffect CreateOneShot(long milliseconds, int amplitude) => new VibrationEffect();
}
