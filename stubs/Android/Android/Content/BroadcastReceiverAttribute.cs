// Stand-in for Mono.Android (no Android workload here): Android.Content.BroadcastReceiverAttribute, a receiver's manifest entry.
namespace Android.Content;

[AttributeUsage(AttributeTargets.Class)]
public sealed class BroadcastReceiverAttribute : Attribute
{
    public bool Enabled { get; set; }

    public bool Exported { get; set; }
}
