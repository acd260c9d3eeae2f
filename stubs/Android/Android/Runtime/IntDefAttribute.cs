// Stand-in for Mono.Android (no Android workload here): Android.Runtime.IntDefAttribute, names the constants a Java int parameter takes.

namespace Android.Runtime;

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
public sealed class IntDefAttribute : Attribute
{
    public string Type { get; set; }

    public string[] Fields { get; set; }
}
