// Stand-in for Mono.Android.Export (no Android workload here): Java.Interop.ExportAttribute, which makes a method callable from Java under Name (UI-test back doors are called this way).
namespace Java.Interop;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
public sealed class ExportAttribute : Attribute
{
    public ExportAttribute()
    {
    }

    public ExportAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}
