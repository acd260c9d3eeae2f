// Stand-in for Mono.Android (no Android workload here): Java.Lang.Reflect.Constructor; there is no Java VM, so no constructor is ever found.

namespace Java.Lang.Reflect;

public sealed class Constructor : AccessibleObject
{
    Constructor()
    {
    }

    public Object NewInstance(params Object[] initargs) => null;
}
