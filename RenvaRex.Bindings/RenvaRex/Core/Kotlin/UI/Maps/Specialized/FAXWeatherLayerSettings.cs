/*
 * Wraps a Java settings object that holds a minimum zoom, a maximum zoom and a weather layer type,
 * so managed code can create one, read and change its values, and ask Java for a modified
 * instance. Every member goes through the single static _members table, which the static
 * constructor binds to the Java class name before any constructor or accessor can run. The
 * constructors create the Java object and attach its handle to this wrapper. Accessors and methods
 * then call Java methods by their name-and-signature strings, and each object result is wrapped
 * with GetObject, which takes ownership of the returned local reference.
 */
using Android.Runtime;
using Java.Interop;
using System;
namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;
[global::Android.Runtime.Register ("com/renvarex/facore/ui/maps/specialized/FAXWeatherLayerSettings", DoNotGenerateAcw=true)]
public sealed class FAXWeatherLayerSettings : global::Java.Lang.Object, global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettings {
	/// <summary>
	/// Looks up and caches Java members by the id strings used below, so each id must match the
	/// Java declaration exactly, name and JNI signature together.
	/// </summary>
	static readonly JniPeerMembers _members;
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}
	/// <summary>
	/// Wraps an existing Java reference instead of creating a new object; transfer decides whether
	/// this wrapper takes over that reference or only borrows it.
	/// </summary>
	internal FAXWeatherLayerSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	[global::Android.Runtime.Register (".ctor", "()V", "")]
	public unsafe FAXWeatherLayerSettings () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A nonzero handle means a Java object is already bound to this wrapper, so creating a
		// second one is skipped.
		if (Handle != IntPtr.Zero)
			return;

		try {
			// StartCreateInstance creates the Java object and returns a local reference, SetHandle
			// makes this wrapper adopt it, and FinishCreateInstance then completes construction,
			// so the three steps must stay in this order.
			JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		} finally {
		}
	}

	[global::Android.Runtime.Register (".ctor", "(FFLcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;)V", "")]
	public unsafe FAXWeatherLayerSettings (float minZoom, float maxZoom, global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.WeatherLayerType? layerType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (minZoom);
			__args [1] = new JniArgumentValue (maxZoom);
			// A null layerType reaches Java as a null reference, because IntPtr.Zero is passed in
			// its place.
			__args [2] = new JniArgumentValue (layerType == null ? IntPtr.Zero : ((global::Java.Lang.Object) layerType).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(FFLcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(FFLcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;)V", this, __args);
		} finally {
			// Keeps layerType reachable until the Java constructor returns, so the handle copied
			// into __args stays valid for the whole call.
			global::System.GC.KeepAlive (layerType);
		}
	}

	public unsafe global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.WeatherLayerType? LayerType {
		[global::Android.Runtime.Register ("getLayerType", "()Lcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;", "")] get {
			const string __id = "getLayerType.()Lcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;";
			try {
				// Called nonvirtually, so this class's own getLayerType and setLayerType run even
				// if a Java subclass overrides them.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the local reference from the call to the returned
				// wrapper, which then becomes responsible for releasing it.
				return global::Java.Lang.Object.GetObject<global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.WeatherLayerType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		[global::Android.Runtime.Register ("setLayerType", "(Lcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;)V", "")] set {
			const string __id = "setLayerType.(Lcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (value);
			}
		}
	}

	public unsafe float MaxZoom {
		[global::Android.Runtime.Register ("getMaxZoom", "()F", "")] get {
			const string __id = "getMaxZoom.()F";
			try {
				// Unlike LayerType, the zoom accessors use the abstract invoke path, which
				// dispatches virtually through the Java object's runtime class.
				var __rm = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
		[global::Android.Runtime.Register ("setMaxZoom", "(F)V", "")] set {
			const string __id = "setMaxZoom.(F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}

	public unsafe float MinZoom {
		[global::Android.Runtime.Register ("getMinZoom", "()F", "")] get {
			const string __id = "getMinZoom.()F";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
		[global::Android.Runtime.Register ("setMinZoom", "(F)V", "")] set {
			const string __id = "setMinZoom.(F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}

	/// <summary>
	/// component1 and component2 return float and component3 returns the layer type, which matches
	/// the constructor's parameter order of minZoom, maxZoom, layerType.
	/// </summary>
	[global::Android.Runtime.Register ("component1", "()F", "")]
	public unsafe float Component1 ()
	{
		const string __id = "component1.()F";
		try {
			var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			return __rm;
		} finally {
		}
	}

	[global::Android.Runtime.Register ("component2", "()F", "")]
	public unsafe float Component2 ()
	{
		const string __id = "component2.()F";
		try {
			var __rm = _members.InstanceMethods.InvokeNonvirtualSingleMethod (__id, this, null);
			return __rm;
		} finally {
		}
	}

	[global::Android.Runtime.Register ("component3", "()Lcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;", "")]
	public unsafe global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.WeatherLayerType? Component3 ()
	{
		const string __id = "component3.()Lcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;";
		try {
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.WeatherLayerType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	/// <summary>
	/// Sends all three values to Java's copy and wraps whatever object comes back; this wrapper's
	/// own handle is left unchanged.
	/// </summary>
	[global::Android.Runtime.Register ("copy", "(FFLcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;)Lcom/renvarex/facore/ui/maps/specialized/FAXWeatherLayerSettings;", "")]
	public unsafe global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FAXWeatherLayerSettings Copy (float minZoom, float maxZoom, global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.WeatherLayerType? layerType)
	{
		const string __id = "copy.(FFLcom/renvarex/facore/ui/maps/specialized/WeatherLayerType;)Lcom/renvarex/facore/ui/maps/specialized/FAXWeatherLayerSettings;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (minZoom);
			__args [1] = new JniArgumentValue (maxZoom);
			__args [2] = new JniArgumentValue (layerType == null ? IntPtr.Zero : ((global::Java.Lang.Object) layerType).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FAXWeatherLayerSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Keeps layerType alive until the Java call has finished reading its handle from
			// __args.
			global::System.GC.KeepAlive (layerType);
		}
	}

	static FAXWeatherLayerSettings ()
	{
		// Runs before the type is first used and binds _members to the Java class name, so
		// class_ref, the constructors and every accessor share one lookup table.
		_members = new XAPeerMembers ("com/renvarex/facore/ui/maps/specialized/FAXWeatherLayerSettings", typeof (FAXWeatherLayerSettings));
	}
}
