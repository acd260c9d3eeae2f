// Stand-in for MvvmCross (not served by NuGet here): the direction of a binding.
namespace MvvmCross.Binding;

public enum MvxBindingMode
{
    /// <summary>The target binding's DefaultMode.</summary>
    Default,
    TwoWay,
    OneWay,
    OneTime,
    OneWayToSource
}
