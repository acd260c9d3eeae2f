// Stand-in for MvvmCross (not served by NuGet here): the base of converters that produce a colour.
using System.Globalization;
using MvvmCross.Converters;

namespace MvvmCross.Plugin.Color;

/// <summary>
/// Produces a System.Drawing.Color; a platform's colour binding maps it to its own value.
/// </summary>
public abstract class MvxColorValueConverter : MvxValueConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Convert(value, parameter, culture);
    }

    protected abstract System.Drawing.Color Convert(object value, object parameter, CultureInfo culture);
}
