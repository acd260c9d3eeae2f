// Stand-in for MvvmCross (not served by NuGet here): the binding value converter contract.
using System.Globalization;

namespace MvvmCross.Converters;

public interface IMvxValueConverter
{
    object Convert(object value, Type targetType, object parameter, CultureInfo culture);

    object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
}
