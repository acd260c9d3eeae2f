// Stand-in for MvvmCross (not served by NuGet here): the base of converters that produce an MvxVisibility.
using System.Globalization;
using MvvmCross.Converters;
using MvvmCross.UI;

namespace MvvmCross.Plugin.Visibility;

/// <summary>
/// Produces an MvvmCross.UI.MvxVisibility; a platform's visibility binding maps it to its own value.
/// </summary>
public abstract class MvxBaseVisibilityValueConverter : MvxValueConverter
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Convert(value, parameter, culture);
    }

    protected abstract MvxVisibility Convert(object value, object parameter, CultureInfo culture);
}
