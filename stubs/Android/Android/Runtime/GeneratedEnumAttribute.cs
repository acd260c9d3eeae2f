// Stand-in for Mono.Android (no Android workload here): Android.Runtime.GeneratedEnumAttribute, marks a Java int parameter bound as a C# enum.

namespace Android.Runtime;

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
public sealed class GeneratedEnumAttribute : Attribute
{
}
