// Stand-in for Mono.Android (no Android workload here): Java.Lang.Reflect.Field; there is no Java VM, so no field is ever found.

namespace Java.Lang.Reflect;

public sealed class Field : AccessibleObject
{
    Field()
    {
    }

    public Object Get(Object obj) => null;

    public void Set(Object obj, Object value)
    {
    }
}
