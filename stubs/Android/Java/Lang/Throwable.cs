// Stand-in for Mono.Android (no Android workload here): Java.Lang.Throwable, a .NET exception that is also a Java peer.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang;

public class Throwable : System.Exception, IJavaObject, IJavaPeerable
{
    static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

    /// <summary>
    /// These two constructors create no Java object, unlike Mono.Android, which constructs a
    /// java.lang.Throwable through JNI.
    /// </summary>
    public Throwable()
    {
        Handle = JniObjectReference.NewFake().Handle;
    }

    public Throwable(string message)
        : base(message)
    {
        Handle = JniObjectReference.NewFake().Handle;
    }

    public Throwable(IntPtr handle, JniHandleOwnership transfer)
    {
        SetHandle(handle, transfer);
    }

    public IntPtr Handle { get; private set; }

    public virtual JniPeerMembers JniPeerMembers => _members;

    protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

    protected virtual Type ThresholdType => _members.ManagedPeerType;

    protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
    {
        Handle = value;
        Object.AddPeer(this);
    }

    /// <summary>
    /// Prints the .NET exception text, not Java's stack trace.
    /// </summary>
    public void PrintStackTrace() => Console.Error.WriteLine(this);

    /// <summary>Bindings pass a throwable's handle through a cast to <see cref="Object"/>.</summary>
    public static explicit operator Object(Throwable value) => value == null ? null : new Object(value.Handle, JniHandleOwnership.DoNotTransfer);

    public void Dispose()
    {
        Dispose(true);
        Object.RemovePeer(this);
        Handle = IntPtr.Zero;
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
    }
}
