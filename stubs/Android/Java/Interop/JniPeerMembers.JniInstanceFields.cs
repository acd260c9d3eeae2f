// Stand-in for Mono.Android (no Android workload here): instance field access; there is no Java VM, so reads give default values.
namespace Java.Interop;

public partial class JniPeerMembers
{
    public sealed class JniInstanceFields
    {
        public int GetInt32Value(string encodedMember, IJavaPeerable self) => default;
        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => default;
        public void SetValue(string encodedMember, IJavaPeerable self, int value) { }
        public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) { }
    }
}
