// Stand-in for MvvmCross (not served by NuGet here): a binding whose source object (data context) can change.
namespace MvvmCross.Binding.Bindings;

public interface IMvxUpdateableBinding : IMvxBinding
{
    object DataContext { get; set; }
}
