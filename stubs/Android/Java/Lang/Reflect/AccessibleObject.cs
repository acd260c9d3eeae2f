// Stand-in for Mono.Android (no Android workload here): Java.Lang.Reflect.AccessibleObject.

namespace Java.Lang.Reflect;

public class AccessibleObject : Object
{
    public bool Accessible { get; set; }
}
