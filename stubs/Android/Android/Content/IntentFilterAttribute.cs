// Stand-in for Mono.Android (no Android workload here): Android.Content.IntentFilterAttribute, an intent filter a receiver or activity declares in the manifest.
namespace Android.Content;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class IntentFilterAttribute : Attribute
{
    public IntentFilterAttribute(string[] actions)
    {
        Actions = actions;
    }

    public string[] Actions { get; }
}
