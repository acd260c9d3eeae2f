// Stand-in for Mono.Android (no Android workload here): Android.OS.BuildVersionCodes, the Android API levels.
namespace Android.OS;

public enum BuildVersionCodes
{
    IceCreamSandwich = 14,
    Kitkat = 19,
    Lollipop = 21,
    M = 23,
    N = 24,
    Nougat = 24,
    O = 26,
    P = 28,
    Q = 29,
    Tiramisu = 33,
}
