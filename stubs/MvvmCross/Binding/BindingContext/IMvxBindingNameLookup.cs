// Stand-in for MvvmCross (not served by NuGet here): the default binding name of a view type (used when .For() is left out).
namespace MvvmCross.Binding.BindingContext;

public interface IMvxBindingNameLookup
{
    /// <summary>
    /// The name registered for the type or its nearest base type or interface; null if none.
    /// </summary>
    string DefaultFor(Type type);
}
