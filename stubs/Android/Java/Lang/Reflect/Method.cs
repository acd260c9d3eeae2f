// Stand-in for Mono.Android (no Android workload here): Java.Lang.Reflect.Method; there is no Java VM, so no method is ever found.

namespace Java.Lang.Reflect;

public sealed class Method : AccessibleObject
{
    Method()
    {
    }

    public Object Invoke(Object obj, params Object[] args) => null;
}
