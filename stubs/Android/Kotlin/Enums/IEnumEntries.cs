// Stand-in for the Kotlin standard library binding (no Android workload here): Kotlin.Enums.IEnumEntries.
using Android.Runtime;

namespace Kotlin.Enums;

public interface IEnumEntries : IJavaObject
{
}
