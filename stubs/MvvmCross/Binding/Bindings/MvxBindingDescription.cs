// Stand-in for MvvmCross (not served by NuGet here): what one binding connects.
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings;

/// <summary>
/// TargetName null means the target type's default binding name; an empty SourcePath means the
/// whole data context; SourcePath may be dotted ("A.B").
/// </summary>
public class MvxBindingDescription
{
    public string TargetName { get; set; }

    public string SourcePath { get; set; }

    public IMvxValueConverter Converter { get; set; }

    public object ConverterParameter { get; set; }

    public object FallbackValue { get; set; }

    public MvxBindingMode Mode { get; set; }
}
