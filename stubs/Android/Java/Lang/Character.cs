// Stand-in for Mono.Android (no Android workload here): Java.Lang.Character.

namespace Java.Lang;

public sealed class Character : Object
{
}
