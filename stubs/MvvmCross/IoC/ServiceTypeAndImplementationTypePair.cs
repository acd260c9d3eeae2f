// Stand-in for MvvmCross (not served by NuGet here): the pair used by CreatableTypes().AsInterfaces().RegisterAs...().
namespace MvvmCross.IoC;

public class ServiceTypeAndImplementationTypePair
{
    public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
    {
        ServiceTypes = serviceTypes;
        ImplementationType = implementationType;
    }

    public List<Type> ServiceTypes { get; }

    public Type ImplementationType { get; }
}
