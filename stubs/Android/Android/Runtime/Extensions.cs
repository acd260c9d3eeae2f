// Stand-in for Mono.Android (no Android workload here): Android.Runtime.Extensions; without a Java VM a peer already is its managed type, so a Java cast is a .NET cast.
namespace Android.Runtime;

public static class Extensions
{
    public static TResult JavaCast<TResult>(this IJavaObject instance)
        where TResult : class, IJavaObject
        => instance == null ? null : instance as TResult ?? throw new InvalidCastException($"Unable to convert instance of type '{instance.GetType().FullName}' to type '{typeof(TResult).FullName}'.");
}
