// Stand-in for Mono.Android (no Android workload here): Android.App.ApplicationAttribute, the application's manifest entry.
namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ApplicationAttribute : Attribute
{
    public string Label { get; set; }

    public string Theme { get; set; }
}
