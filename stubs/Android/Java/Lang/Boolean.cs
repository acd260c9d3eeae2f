// Stand-in for Mono.Android (no Android workload here): Java.Lang.Boolean.

namespace Java.Lang;

public sealed class Boolean : Object
{
    readonly bool _value;

    public Boolean()
    {
    }

    public Boolean(bool value)
    {
        _value = value;
    }

    public bool BooleanValue() => _value;

    public override string ToString() => _value ? "true" : "false";
}
