// Stand-in for Mono.Android (no Android workload here): Android.Util.IAttributeSet, the XML attributes a view is inflated with.
using Android.Runtime;

namespace Android.Util;

public interface IAttributeSet : IJavaObject
{
}
