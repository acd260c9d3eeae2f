// Stand-in for Mono.Android (no Android workload here): Java.Interop.JniType, the Java class a binding names; there is no Java VM, so its reference is null.
namespace Java.Interop;

public sealed class JniType
{
    public JniObjectReference PeerReference => default;
}
