// Stand-in for MvvmCross (not served by NuGet here): the application (App) base.
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross.ViewModels;

/// <summary>
/// The setup calls Initialize once, after the framework services are registered; Initialize
/// registers the app's services and its start (RegisterAppStart / RegisterCustomAppStart).
/// </summary>
public class MvxApplication : IMvxApplication
{
    public virtual void Initialize()
    {
    }

    public virtual Task Startup()
    {
        return Task.CompletedTask;
    }

    public virtual void Reset()
    {
    }

    /// <summary>
    /// The creatable types of the assembly that holds the App class.
    /// </summary>
    protected IEnumerable<Type> CreatableTypes()
    {
        return CreatableTypes(GetType().GetTypeInfo().Assembly);
    }

    protected IEnumerable<Type> CreatableTypes(Assembly assembly)
    {
        return assembly.CreatableTypes();
    }

    /// <summary>
    /// The app starts by navigating to TViewModel.
    /// </summary>
    protected virtual void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
    {
        Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, MvxAppStart<TViewModel>>();
    }

    protected void RegisterAppStart(IMvxAppStart appStart)
    {
        Mvx.IoCProvider.RegisterSingleton(appStart);
    }

    /// <summary>
    /// The app starts through the given IMvxAppStart, constructed with constructor injection.
    /// </summary>
    protected virtual void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
    {
        Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IMvxAppStart, TMvxAppStart>();
    }
}
