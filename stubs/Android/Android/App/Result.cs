// Stand-in for Mono.Android (no Android workload here): Android.App.Result, an activity's result code.
namespace Android.App;

public enum Result
{
    Canceled = 0,
    Ok = -1,
    FirstUser = 1,
}
