// Stand-in for Mono.Android (no Android workload here): Android.App.ServiceAttribute, a service's manifest entry.
namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ServiceAttribute : Attribute
{
    public bool Exported { get; set; }
}
