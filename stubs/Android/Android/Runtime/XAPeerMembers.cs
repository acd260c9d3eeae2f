// Stand-in for Mono.Android (no Android workload here): Android.Runtime.XAPeerMembers.
using Java.Interop;

namespace Android.Runtime;

public class XAPeerMembers : JniPeerMembers
{
    public XAPeerMembers(string jniPeerTypeName, Type managedPeerType)
        : base(jniPeerTypeName, managedPeerType)
    {
    }
}
