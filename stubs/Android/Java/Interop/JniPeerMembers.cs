// Stand-in for Mono.Android (no Android workload here): Java.Interop.JniPeerMembers, the member lookups of a bound Java class.
namespace Java.Interop;

public partial class JniPeerMembers
{
    public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
    {
        JniPeerType = new JniType();
        ManagedPeerType = managedPeerType;
        InstanceMethods = new JniInstanceMethods();
        StaticMethods = new JniStaticMethods();
        InstanceFields = new JniInstanceFields();
        StaticFields = new JniStaticFields();
    }

    public JniType JniPeerType { get; }

    public Type ManagedPeerType { get; }

    public JniInstanceMethods InstanceMethods { get; }

    public JniStaticMethods StaticMethods { get; }

    public JniInstanceFields InstanceFields { get; }

    public JniStaticFields StaticFields { get; }
}
