// Stand-in for MvvmCross (not served by NuGet here): the typed base of converters that produce an MvxVisibility.
using System.Globalization;
using MvvmCross.UI;

namespace MvvmCross.Plugin.Visibility;

public abstract class MvxBaseVisibilityValueConverter<T> : MvxBaseVisibilityValueConverter
{
    protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
    {
        return Convert(value == null ? default : (T)value, parameter, culture);
    }

    protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);
}
