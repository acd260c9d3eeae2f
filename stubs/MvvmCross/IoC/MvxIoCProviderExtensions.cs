// Stand-in for MvvmCross (not served by NuGet here): the IoC registration helpers.
namespace MvvmCross.IoC;

public static class MvxIoCProviderExtensions
{
    /// <summary>
    /// Constructs TType now (with constructor injection) and registers it as TInterface.
    /// </summary>
    public static TType ConstructAndRegisterSingleton<TInterface, TType>(this IMvxIoCProvider ioc)
        where TInterface : class
        where TType : class, TInterface
    {
        var instance = ioc.IoCConstruct<TType>();
        ioc.RegisterSingleton<TInterface>(instance);
        return instance;
    }

    /// <summary>
    /// Registers TInterface so that TType is constructed on first resolve and then kept.
    /// </summary>
    public static void LazyConstructAndRegisterSingleton<TInterface, TType>(this IMvxIoCProvider ioc)
        where TInterface : class
        where TType : class, TInterface
    {
        ioc.RegisterSingleton<TInterface>(() => ioc.IoCConstruct<TType>());
    }
}
