// Stand-in for MvvmCross (not served by NuGet here): an object (view) that owns a binding context.
namespace MvvmCross.Binding.BindingContext;

public interface IMvxBindingContextOwner
{
    IMvxBindingContext BindingContext { get; set; }
}
