// Stand-in for Mono.Android (no Android workload here): Android.Annotation.TargetApiAttribute.
namespace Android.Annotation;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor)]
public sealed class TargetApiAttribute : Attribute
{
    public int Value { get; set; }
}
