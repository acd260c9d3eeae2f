// Stand-in for MvvmCross (not served by NuGet here): registers the default binding name of a view type.
namespace MvvmCross.Binding.BindingContext;

public interface IMvxBindingNameRegistry
{
    void AddOrOverwrite(Type type, string name);
}
