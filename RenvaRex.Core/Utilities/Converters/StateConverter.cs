using System.Globalization;
using MvvmCross.Converters;

namespace RenvaRex.Core.Utilities.Converters;

/// <summary>
/// Converts a state value with the function it is given, for bindings that show a state as, for
/// example, an image.
/// </summary>
public class StateConverter<TState, TValue> : MvxValueConverter<TState, TValue>
{
    private readonly Func<TState, TValue> _convert;

    public StateConverter(Func<TState, TValue> convert)
    {
        _convert = convert;
    }

    protected override TValue Convert(TState value, Type targetType, object parameter, CultureInfo culture)
    {
        return _convert(value);
    }
}
