// Stand-in for Mono.Android (no Android workload here): Java.Lang.Double.
using System.Globalization;

namespace Java.Lang;

public sealed class Double : Number
{
    readonly double _value;

    public Double(double value)
    {
        _value = value;
    }

    public override int IntValue() => (int)_value;

    public override long LongValue() => (long)_value;

    public override float FloatValue() => (float)_value;

    public override double DoubleValue() => _value;

    /// <summary>
    /// Whole values print as "2", where Java's Double.toString gives "2.0".
    /// </summary>
    public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
}
