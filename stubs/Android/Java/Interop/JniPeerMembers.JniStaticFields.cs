// Stand-in for Mono.Android (no Android workload here): static field access; there is no Java VM, so reads give default values.
namespace Java.Interop;

public partial class JniPeerMembers
{
    public sealed class JniStaticFields
    {
        public JniObjectReference GetObjectValue(string encodedMember) => default;
    }
}
