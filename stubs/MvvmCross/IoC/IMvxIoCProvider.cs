// Stand-in for MvvmCross (not served by NuGet here): the IoC container contract.
namespace MvvmCross.IoC;

/// <summary>
/// MvvmCross's own contract also declares CallbackWhenRegistered and CreateChildContainer, which
/// this stub lacks.
/// </summary>
public interface IMvxIoCProvider
{
    bool CanResolve<T>() where T : class;

    bool CanResolve(Type type);

    T Resolve<T>() where T : class;

    object Resolve(Type type);

    bool TryResolve<T>(out T resolved) where T : class;

    bool TryResolve(Type type, out object resolved);

    T IoCConstruct<T>() where T : class;

    object IoCConstruct(Type type);

    void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;

    void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;

    void RegisterSingleton(Type tInterface, object theObject);

    void RegisterSingleton(Type tInterface, Func<object> theConstructor);

    void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;

    void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;

    void RegisterType(Type tFrom, Type tTo);

    void RegisterType(Type t, Func<object> constructor);
}
