/*
 * Wraps a Java enum class so that managed code can reach its constants, two instance getters and
 * its static helpers through JNI. Every member uses the shared _members table, which holds the JNI
 * class and finds each field or method by an id string made of its name and JNI signature.
 * Constants are read as static fields. The layer code and the raw value come from instance getters
 * on the wrapped Java object. Entries, valueOf and values are static method calls. Each returned
 * Java reference is handed to a managed wrapper that takes ownership of it.
 */
using System;
using System.ComponentModel;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;

// Metadata.xml XPath class reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps.specialized']/class[@name='WeatherLayerType']"
[global::Android.Runtime.Register("com/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType", DoNotGenerateAcw=true)]
public sealed class WeatherLayerType : global::Java.Lang.Enum {

	/// <summary>
	/// Built once for the type; it pairs the JNI class name with the managed type, and every field
	/// and method lookup in this class goes through it.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType", typeof (WeatherLayerType));
	/// <summary>
	/// Raw JNI class handle for this enum; it hides the base class's member of the same name, so
	/// code in this assembly gets this class rather than the base one.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Returning the shared table lets base-class code in the binding runtime resolve members
	/// against this enum's Java class instead of its own.
	/// </summary>
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		get {
			return _members;
		}
	}

	/// <summary>
	/// Together with ThresholdType, this tells the binding runtime which Java class and which
	/// managed type this wrapper is bound to.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Gives the managed type stored in _members, which is the type this wrapper class itself was
	/// registered with.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// This is the only constructor, and it takes an existing Java handle; GetObject uses it when
	/// it wraps a returned constant. The transfer argument says whether the wrapper takes over the
	/// incoming reference. DoNotGenerateAcw means no Java-side wrapper is generated, so every
	/// instance starts on the Java side.
	/// </summary>
	internal WeatherLayerType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Calls the static Java getter with no arguments, which is why the argument pointer is null.
	/// The result is wrapped as the Kotlin entries list of this enum's constants.
	/// </summary>
	public unsafe static new global::Kotlin.Enums.IEnumEntries? Entries {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps.specialized']/class[@name='WeatherLayerType']/method[@name='getEntries' and count(parameter)=0]"
		[Register ("getEntries", "()Lkotlin/enums/EnumEntries;", "")]
		get {
			// The id is the method name, a dot, and then the JNI signature: no parameters,
			// returning kotlin.enums.EnumEntries.
			const string __id = "getEntries.()Lkotlin/enums/EnumEntries;";
			try {
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands the local reference to the wrapper, so there is nothing
				// left to delete and the finally block is empty.
				return global::Java.Lang.Object.GetObject<global::Kotlin.Enums.IEnumEntries> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Reads the static field on every access and does not keep it in a managed field. The id is
	/// the field name, a dot, and then the field's JNI type descriptor. GetObjectValue returns a
	/// local reference, and TransferLocalRef makes the wrapper own and release it.
	/// </summary>
	[Register ("AirPressure")]
	public static new WeatherLayerType? AirPressure {
		get {
			const string __id = "AirPressure.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Calls getLayerCode on this Java object as a nonvirtual call, so it binds to exactly this
	/// class's method; because the class is sealed, no override can be skipped. A null result from
	/// Java comes back as null.
	/// </summary>
	public unsafe global::Com.Xweather.Mapsgl.Weather.LayerCode? LayerCode {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps.specialized']/class[@name='WeatherLayerType']/method[@name='getLayerCode' and count(parameter)=0]"
		[Register ("getLayerCode", "()Lcom/xweather/mapsgl/weather/LayerCode;", "")]
		get {
			const string __id = "getLayerCode.()Lcom/xweather/mapsgl/weather/LayerCode;";
			try {
				// Passing this supplies the Java instance behind the wrapper. The null argument
				// pointer matches the empty parameter list in the id.
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Xweather.Mapsgl.Weather.LayerCode> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}

	/// <summary>
	/// Follows the same static-field pattern as AirPressure; only the field name in Register and in
	/// the id changes.
	/// </summary>
	[Register ("CloudCoverage")]
	public static new WeatherLayerType? CloudCoverage {
		get {
			const string __id = "CloudCoverage.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// The Java getter returns a primitive int by value, so unlike the object getters there is no
	/// reference to wrap or release, and the empty finally has no effect.
	/// </summary>
	public unsafe int RawValue {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps.specialized']/class[@name='WeatherLayerType']/method[@name='getRawValue' and count(parameter)=0]"
		[Register ("getRawValue", "()I", "")]
		get {
			const string __id = "getRawValue.()I";
			try {
				int __result = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __result;
			} finally {
			}
		}
	}

	/// <summary>
	/// Each constant property from here on repeats the AirPressure pattern. Adding a constant means
	/// copying it with the exact Java field name in both places.
	/// </summary>
	[Register ("DewPoint")]
	public static new WeatherLayerType? DewPoint {
		get {
			const string __id = "DewPoint.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("Humidity")]
	public static new WeatherLayerType? Humidity {
		get {
			const string __id = "Humidity.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("Lightning")]
	public static new WeatherLayerType? Lightning {
		get {
			const string __id = "Lightning.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("OceanCurrentsDirection")]
	public static new WeatherLayerType? OceanCurrentsDirection {
		get {
			const string __id = "OceanCurrentsDirection.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("OceanCurrentsSpeed")]
	public static new WeatherLayerType? OceanCurrentsSpeed {
		get {
			const string __id = "OceanCurrentsSpeed.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("Radar")]
	public static new WeatherLayerType? Radar {
		get {
			const string __id = "Radar.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("Rain")]
	public static new WeatherLayerType? Rain {
		get {
			const string __id = "Rain.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps.specialized']/class[@name='WeatherLayerType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("valueOf", "(Ljava/lang/String;)Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;", "")]
	public static unsafe WeatherLayerType? ValueOf (string? p0)
	{
		// Creates a Java string local reference from the managed name. It must stay alive until
		// the call returns, and the finally block releases it even if valueOf throws.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			// One stack slot for the single String parameter in the signature; the slot is freed
			// when the method returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			// As in a standard Java enum valueOf, the name must match a constant exactly. For
			// example, ValueOf("Rain") returns the same Java constant as the Rain property, while
			// a name that matches no constant raises a Java exception.
			global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;", __args);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__result.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	/// <summary>
	/// Field names in these ids are resolved by a JNI lookup at run time, so a name that does not
	/// match the Java constant fails when it is accessed, not when it is compiled.
	/// </summary>
	[Register ("SatelliteVisible")]
	public static new WeatherLayerType? SatelliteVisible {
		get {
			const string __id = "SatelliteVisible.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Same pattern as the other constants; each access performs a fresh static-field read through
	/// _members.
	/// </summary>
	[Register ("SeaSurfaceTemperature")]
	public static new WeatherLayerType? SeaSurfaceTemperature {
		get {
			const string __id = "SeaSurfaceTemperature.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("SnowDepth")]
	public static new WeatherLayerType? SnowDepth {
		get {
			const string __id = "SnowDepth.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("SurfaceTemperatures")]
	public static new WeatherLayerType? SurfaceTemperatures {
		get {
			const string __id = "SurfaceTemperatures.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("SwellDirection")]
	public static new WeatherLayerType? SwellDirection {
		get {
			const string __id = "SwellDirection.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("SwellHeight")]
	public static new WeatherLayerType? SwellHeight {
		get {
			const string __id = "SwellHeight.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("SwellPeriods")]
	public static new WeatherLayerType? SwellPeriods {
		get {
			const string __id = "SwellPeriods.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("UvIndex")]
	public static new WeatherLayerType? UvIndex {
		get {
			const string __id = "UvIndex.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("Visibility")]
	public static new WeatherLayerType? Visibility {
		get {
			const string __id = "Visibility.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("WaveDirection")]
	public static new WeatherLayerType? WaveDirection {
		get {
			const string __id = "WaveDirection.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// Like the other constants, this returns a new managed wrapper or a shared one depending on
	/// how GetObject maps the Java object, so compare constants with Equals rather than relying on
	/// reference identity.
	/// </summary>
	[Register ("WaveHeight")]
	public static new WeatherLayerType? WaveHeight {
		get {
			const string __id = "WaveHeight.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("WavePeriods")]
	public static new WeatherLayerType? WavePeriods {
		get {
			const string __id = "WavePeriods.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("WindChill")]
	public static new WeatherLayerType? WindChill {
		get {
			const string __id = "WindChill.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("WindDirection")]
	public static new WeatherLayerType? WindDirection {
		get {
			const string __id = "WindDirection.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	[Register ("WindGusts")]
	public static new WeatherLayerType? WindGusts {
		get {
			const string __id = "WindGusts.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// This is the last constant accessor; it uses the same static-field read and reference
	/// transfer as the ones above.
	/// </summary>
	[Register ("WindSpeed")]
	public static new WeatherLayerType? WindSpeed {
		get {
			const string __id = "WindSpeed.Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;";
			var __v = _members.StaticFields.GetObjectValue (__id);
			return global::Java.Lang.Object.GetObject<WeatherLayerType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.renvarex.ralvatix.ui.maps.specialized']/class[@name='WeatherLayerType']/method[@name='values' and count(parameter)=0]"
	[Register ("values", "()[Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;", "")]
	public static unsafe WeatherLayerType [] Values ()
	{
		// The try block has an empty finally block, because the only reference it gets back is
		// handed over inside the try block.
		try {
			// The standard values method of a Java enum returns a new Java array that holds every
			// constant in declaration order.
			global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/renvarex/ralvatix/ui/maps/specialized/WeatherLayerType;", null);
			// GetArray builds a managed array of wrappers from the Java array and, because of
			// TransferLocalRef, releases the Java array's local reference. The cast is needed
			// because GetArray returns a general Array.
			return (WeatherLayerType[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (WeatherLayerType));
		} finally {
		}
	}

}
