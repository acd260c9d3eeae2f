// Stand-in for Mono.Android (no Android workload here): Java.Util.Concurrent.IExecutorService.
using Android.Runtime;

namespace Java.Util.Concurrent;

public interface IExecutorService : IJavaObject
{
}
