// Stand-in for Mono.Android (no Android workload here): static method calls; there is no Java VM, so calls return default values.
namespace Java.Interop;

public partial class JniPeerMembers
{
    public sealed class JniStaticMethods
    {
        public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => default;
        public unsafe int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => default;
        public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
    }
}
