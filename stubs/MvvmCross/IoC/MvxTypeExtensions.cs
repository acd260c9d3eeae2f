// Stand-in for MvvmCross (not served by NuGet here): the CreatableTypes() registration chain.
using System.Reflection;

namespace MvvmCross.IoC;

/// <summary>
/// assembly.CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton().
/// </summary>
public static class MvxTypeExtensions
{
    /// <summary>
    /// Non-abstract, non-generic-definition classes with a public instance constructor.
    /// </summary>
    public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
    {
        Type[] types;
        try
        {
            types = assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException exception)
        {
            types = exception.Types.Where(t => t != null).ToArray();
        }

        return types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                                && t.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Length > 0);
    }

    public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        => types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));

    public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

    public static IEnumerable<ServiceTypeAndImplementationTypePair> AsTypes(this IEnumerable<Type> types)
        => types.Select(t => new ServiceTypeAndImplementationTypePair(new List<Type> { t }, t));

    /// <summary>
    /// One instance per implementation, constructed on first resolve of any of its service types.
    /// </summary>
    public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
    {
        foreach (var pair in pairs)
        {
            var implementationType = pair.ImplementationType;
            var lazy = new Lazy<object>(() => Mvx.IoCProvider.IoCConstruct(implementationType));
            foreach (var serviceType in pair.ServiceTypes)
            {
                Mvx.IoCProvider.RegisterSingleton(serviceType, () => lazy.Value);
            }
        }
    }

    /// <summary>
    /// One instance per implementation, constructed now.
    /// </summary>
    public static void RegisterAsSingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
    {
        foreach (var pair in pairs)
        {
            var instance = Mvx.IoCProvider.IoCConstruct(pair.ImplementationType);
            foreach (var serviceType in pair.ServiceTypes)
            {
                Mvx.IoCProvider.RegisterSingleton(serviceType, instance);
            }
        }
    }

    /// <summary>
    /// A new instance on each resolve.
    /// </summary>
    public static void RegisterAsDynamic(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
    {
        foreach (var pair in pairs)
        {
            foreach (var serviceType in pair.ServiceTypes)
            {
                Mvx.IoCProvider.RegisterType(serviceType, pair.ImplementationType);
            }
        }
    }
}
