// Stand-in for MvvmCross (not served by NuGet here): the typed value converter base.
using System.Globalization;

namespace MvvmCross.Converters;

/// <summary>
/// A value that is not a TFrom (or TTo going back) converts to null; null converts as default.
/// The typed methods pass values through (when the types allow) unless overridden.
/// </summary>
public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value != null && value is not TFrom)
        {
            return null;
        }

        return Convert(value == null ? default : (TFrom)value, targetType, parameter, culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value != null && value is not TTo)
        {
            return null;
        }

        return ConvertBack(value == null ? default : (TTo)value, targetType, parameter, culture);
    }

    protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is TTo to ? to : default;
    }

    protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is TFrom from ? from : default;
    }
}
