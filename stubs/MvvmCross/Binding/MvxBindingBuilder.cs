// Stand-in for MvvmCross (not served by NuGet here): registers the binding services.
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.IoC;

namespace MvvmCross.Binding;

/// <summary>
/// Registers IMvxTargetBindingFactoryRegistry, the binding name registry/lookup and
/// IMvxBindingContext (a new context per resolve). A platform builder adds its view bindings
/// and default names in the Fill* overrides.
/// </summary>
public class MvxBindingBuilder
{
    public virtual void DoRegistration(IMvxIoCProvider iocProvider)
    {
        var registry = CreateTargetBindingFactoryRegistry();
        iocProvider.RegisterSingleton(registry);
        FillTargetFactories(registry);

        var names = new MvxBindingNameRegistry();
        iocProvider.RegisterSingleton<IMvxBindingNameRegistry>(names);
        iocProvider.RegisterSingleton<IMvxBindingNameLookup>(names);
        FillDefaultBindingNames(names);

        iocProvider.RegisterType<IMvxBindingContext>(() => new MvxBindingContext());
    }

    protected virtual IMvxTargetBindingFactoryRegistry CreateTargetBindingFactoryRegistry()
    {
        return new MvxTargetBindingFactoryRegistry();
    }

    protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
    {
    }

    protected virtual void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
    {
    }
}
