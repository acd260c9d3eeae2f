// Stand-in for Mono.Android (no Android workload here): Java.Lang.Boolean.

namespace Java.Lang;

public sealed class Boolean : Object
{
}
