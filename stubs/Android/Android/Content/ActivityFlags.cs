// Stand-in for Mono.Android (no Android workload here): Android.Content.ActivityFlags, the intent flags.
namespace Android.Content;

[Flags]
public enum ActivityFlags
{
    ClearTop = 0x04000000,
    NewTask = 0x10000000,
    ClearTask = 0x00008000,
}
