// Stand-in for Mono.Android (no Android workload here): Java.Lang.Number.

namespace Java.Lang;

public abstract class Number : Object
{
    public abstract int IntValue();

    public abstract long LongValue();

    public abstract float FloatValue();

    public abstract double DoubleValue();
}
