// Stand-in for Mono.Android (no Android workload here): Java.Nio.IntBuffer.

namespace Java.Nio;

public abstract class IntBuffer : Java.Lang.Object
{
}
