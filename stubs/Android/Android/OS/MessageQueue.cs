// Stand-in for Mono.Android (no Android workload here): Android.OS.MessageQueue; posts run inline, so the queue is always idle.
namespace Android.OS;

public sealed class MessageQueue : Java.Lang.Object
{
    internal MessageQueue()
    {
    }

    public bool IsIdle => true;
}
