// Stand-in for Mono.Android (no Android workload here): Android.Hardware.SensorDelay.
namespace Android.Hardware;

public enum SensorDelay
{
    Fastest = 0,
    Game = 1,
    Ui = 2,
    Normal = 3,
}
