// Stand-in for Mono.Android (no Android workload here): Android.Runtime.RegisterAttribute, the Java name of a bound member.
namespace Android.Runtime;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
public sealed class RegisterAttribute : Attribute
{
    public RegisterAttribute(string name)
    {
        Name = name;
    }

    public RegisterAttribute(string name, string signature, string connector)
        : this(name)
    {
        Signature = signature;
        Connector = connector;
    }

    public string Name { get; }

    public string Signature { get; }

    public string Connector { get; }

    public bool DoNotGenerateAcw { get; set; }
}
