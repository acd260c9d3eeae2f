// Stand-in for Mono.Android (no Android workload here): Java.Lang.Object, the managed peer of a Java object (a plain handle, no VM).
using Android.Runtime;
using Java.Interop;

namespace Java.Lang;

public class Object : IJavaObject, IJavaPeerable
{
    static readonly Dictionary<IntPtr, IJavaObject> _peers = new();
    static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

    /// <summary>A peer made from .NET "creates" its Java object: a new fake non-zero handle, so it counts as alive until disposed.</summary>
    public Object()
    {
        // The handle is not put in the peer table, so GetObject on it gives null, where
        // Mono.Android finds this peer.
        Handle = JniObjectReference.NewFake().Handle;
    }

    public Object(IntPtr handle, JniHandleOwnership transfer)
    {
        SetHandle(handle, transfer);
    }

    public IntPtr Handle { get; private set; }

    /// <summary>
    /// Named by the .NET type's full name, such as "Java.Lang.Integer", not by the Java name
    /// "java.lang.Integer".
    /// </summary>
    public Class Class => Class.FromType(GetType());

    public virtual JniPeerMembers JniPeerMembers => _members;

    protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

    protected virtual Type ThresholdType => _members.ManagedPeerType;

    protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
    {
        Handle = value;
        AddPeer(this);
    }

    public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
    {
        // An unknown handle gives null here; Mono.Android instead makes a new peer of type T for
        // the Java object.
        lock (_peers)
            return handle != IntPtr.Zero && _peers.TryGetValue(handle, out var peer) ? peer as T : null;
    }

    public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        => GetObject<T>(handle, transfer);

    /// <summary>The first peer of a handle stays its peer, as one Java object has one managed peer.</summary>
    internal static void AddPeer(IJavaObject peer)
    {
        if (peer.Handle == IntPtr.Zero)
            return;
        lock (_peers)
            _peers.TryAdd(peer.Handle, peer);
    }

    internal static void RemovePeer(IJavaObject peer)
    {
        lock (_peers)
            if (_peers.TryGetValue(peer.Handle, out var known) && known == peer)
                _peers.Remove(peer.Handle);
    }

    public void Dispose()
    {
        Dispose(true);
        RemovePeer(this);
        Handle = IntPtr.Zero;
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public static implicit operator Object(bool value) => new Boolean(value);

    public static implicit operator Object(int value) => new Integer(value);

    public static implicit operator Object(long value) => new Long(value);

    public static implicit operator Object(float value) => new Float(value);

    public static implicit operator Object(double value) => new Double(value);

    public static implicit operator Object(string value) => value == null ? null : new String(value);

    /// <summary>A Java array of objects.</summary>
    public static implicit operator Object(Object[] value) => value == null ? null : new ObjectArray(value);

    public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();

    public static explicit operator int(Object value) => ((Number)value).IntValue();

    public static explicit operator long(Object value) => ((Number)value).LongValue();

    public static explicit operator float(Object value) => ((Number)value).FloatValue();

    public static explicit operator double(Object value) => ((Number)value).DoubleValue();

    public static explicit operator string(Object value) => value?.ToString();

    sealed class ObjectArray : Object
    {
        public ObjectArray(Object[] items)
        {
            Items = items;
        }

        public Object[] Items { get; }
    }
}
