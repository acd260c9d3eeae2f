// Stand-in for Mono.Android (no Android workload here): Android.Runtime.TypeManager, the Java-to-.NET type name table of bound packages.
namespace Android.Runtime;

public static class TypeManager
{
    /// <summary>No Java VM asks for types here, so the packages are not kept.</summary>
    public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
    {
    }

    /// <summary>Finds the managed type name of <paramref name="javaType"/> in "javaName:ManagedName" entries.</summary>
    public static string LookupTypeMapping(string[] mappings, string javaType)
    {
        var prefix = javaType + ":";
        return mappings.FirstOrDefault(m => m.StartsWith(prefix, StringComparison.Ordinal))?.Substring(prefix.Length);
    }
}
