// Stand-in for Mono.Android (no Android workload here): Android.App.PendingIntentFlags.
namespace Android.App;

[Flags]
public enum PendingIntentFlags
{
    UpdateCurrent = 134217728,
    Immutable = 67108864,
}
