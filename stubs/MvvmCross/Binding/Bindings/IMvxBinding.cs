// Stand-in for MvvmCross (not served by NuGet here): the binding contract.
namespace MvvmCross.Binding.Bindings;

public interface IMvxBinding : IDisposable
{
}
