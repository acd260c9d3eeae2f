// Stand-in for Mono.Android (no Android workload here): Java.Nio.FloatBuffer.

namespace Java.Nio;

public abstract class FloatBuffer : Java.Lang.Object
{
}
