// Stand-in for MvvmCross (not served by NuGet here): the untyped value converter base.
using System.Globalization;

namespace MvvmCross.Converters;

/// <summary>
/// Passes values through unchanged unless overridden.
/// </summary>
public abstract class MvxValueConverter : IMvxValueConverter
{
    public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }

    public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }
}
