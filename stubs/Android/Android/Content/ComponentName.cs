// Stand-in for Mono.Android (no Android workload here): Android.Content.ComponentName, the activity class an intent names.
namespace Android.Content;

public sealed class ComponentName : Java.Lang.Object
{
    public ComponentName(Context pkg, Type cls)
    {
        PackageName = pkg?.PackageName;
        Type = cls;
    }

    public string PackageName { get; }

    public string ClassName => Type.FullName;

    internal Type Type { get; }
}
