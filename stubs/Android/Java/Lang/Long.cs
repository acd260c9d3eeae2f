// Stand-in for Mono.Android (no Android workload here): Java.Lang.Long.
using System.Globalization;

namespace Java.Lang;

public sealed class Long : Number
{
    readonly long _value;

    public Long(long value)
    {
        _value = value;
    }

    public override int IntValue() => (int)_value;

    public override long LongValue() => _value;

    public override float FloatValue() => _value;

    public override double DoubleValue() => _value;

    public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
}
