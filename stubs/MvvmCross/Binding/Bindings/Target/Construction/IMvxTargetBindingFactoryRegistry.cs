// Stand-in for MvvmCross (not served by NuGet here): the registry of view-side binding factories.
namespace MvvmCross.Binding.Bindings.Target.Construction;

public interface IMvxTargetBindingFactoryRegistry
{
    /// <summary>
    /// Binding name customName on a TTarget (or a subtype) is made by creator.
    /// </summary>
    void RegisterCustomBindingFactory<TTarget>(string customName, Func<TTarget, IMvxTargetBinding> creator) where TTarget : class;

    /// <summary>
    /// Property targetName on a targetType (or a subtype) is bound by bindingType, constructed
    /// with (object target, PropertyInfo targetPropertyInfo).
    /// </summary>
    void RegisterPropertyInfoBindingFactory(Type bindingType, Type targetType, string targetName);

    bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
}
