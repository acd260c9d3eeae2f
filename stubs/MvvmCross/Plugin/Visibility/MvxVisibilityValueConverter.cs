// Stand-in for MvvmCross (not served by NuGet here): the truthy-to-visible converter.
using System.Globalization;
using MvvmCross.UI;

namespace MvvmCross.Plugin.Visibility;

/// <summary>
/// Visible for true, a non-zero number, a non-empty string or any other non-null object;
/// Collapsed otherwise.
/// </summary>
public class MvxVisibilityValueConverter : MvxBaseVisibilityValueConverter
{
    protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
    {
        return IsATrueValue(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
    }

    private static bool IsATrueValue(object value)
    {
        switch (value)
        {
            case null:
                return false;
            case bool boolValue:
                return boolValue;
            case string text:
                return text.Length > 0;
            case int or long or short or byte or double or float or decimal:
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            default:
                return true;
        }
    }
}
