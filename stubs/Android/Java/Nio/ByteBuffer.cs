// Stand-in for Mono.Android (no Android workload here): Java.Nio.ByteBuffer.

namespace Java.Nio;

public abstract class ByteBuffer : Java.Lang.Object
{
}
