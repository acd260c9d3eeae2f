// Stand-in for MvvmCross (not served by NuGet here): the converter behind .CommandParameter(value).
using System.Globalization;
using System.Windows.Input;
using MvvmCross.Converters;

namespace MvvmCross.Binding.ValueConverters;

internal class MvxCommandParameterValueConverter : MvxValueConverter<ICommand, ICommand>
{
    protected override ICommand Convert(ICommand value, Type targetType, object parameter, CultureInfo culture)
    {
        return value == null ? null : new MvxWrappingCommand(value, parameter);
    }
}
