// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.Permission, a permission check's result.
namespace Android.Content.PM;

public enum Permission
{
    Granted = 0,
    Denied = -1,
}
