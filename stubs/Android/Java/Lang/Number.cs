// Stand-in for Mono.Android (no Android workload here): Java.Lang.Number.

namespace Java.Lang;

public abstract class Number : Object
{
}
