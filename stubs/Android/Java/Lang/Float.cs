// Stand-in for Mono.Android (no Android workload here): Java.Lang.Float.
using System.Globalization;

namespace Java.Lang;

public sealed class Float : Number
{
    readonly float _value;

    public Float(float value)
    {
        _value = value;
    }

    public override int IntValue() => (int)_value;

    public override long LongValue() => (long)_value;

    public override float FloatValue() => _value;

    public override double DoubleValue() => _value;

    /// <summary>
    /// Whole values print as "2", where Java's Float.toString gives "2.0".
    /// </summary>
    public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
}
