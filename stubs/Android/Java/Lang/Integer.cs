// Stand-in for Mono.Android (no Android workload here): Java.Lang.Integer.
using System.Globalization;

namespace Java.Lang;

public sealed class Integer : Number
{
    readonly int _value;

    public Integer(int value)
    {
        _value = value;
    }

    public override int IntValue() => _value;

    public override long LongValue() => _value;

    public override float FloatValue() => _value;

    public override double DoubleValue() => _value;

    public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
}
