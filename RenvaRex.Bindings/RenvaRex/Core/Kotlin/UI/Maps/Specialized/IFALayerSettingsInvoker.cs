/*
 * Exposes a Java map-layer settings type to C# as an interface with two read-only float zoom
 * properties, backed by an invoker class when the object lives on the Java side. Reading MaxZoom
 * or MinZoom on an invoker calls the Java getter through the shared peer-member table, keyed by
 * name and JNI signature. The reverse path runs when Java calls a getter on an object implemented
 * in C#: the registered handler gives the runtime a cached delegate, and its static method finds
 * the managed object for the incoming handle and returns the property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;

/// <summary>
/// The third argument names the invoker class the runtime uses to wrap Java instances of this type
/// that have no managed counterpart.
/// </summary>
[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/specialized/FALayerSettings", "", "RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettingsInvoker")]
public interface IFALayerSettings : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
{

	float MaxZoom {
		// "()F" is the JNI signature for no arguments and a float result; the text before the
		// colon names the invoker method that supplies the native callback for this getter.
		[global::Android.Runtime.RegisterAttribute ("getMaxZoom", "()F", "GetGetMaxZoomHandler:RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettingsInvoker, RenvaRex.Core.Kotlin")]
		get;
	}

	float MinZoom {
		[global::Android.Runtime.RegisterAttribute ("getMinZoom", "()F", "GetGetMinZoomHandler:RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettingsInvoker, RenvaRex.Core.Kotlin")]
		get;
	}

}

[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/specialized/FALayerSettings", DoNotGenerateAcw=true)]
internal class IFALayerSettingsInvoker : global::Java.Lang.Object, IFALayerSettings {

	/// <summary>
	/// Holds the Java class lookup and method-ID cache that both property getters below go through.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/renvarex/ralvatix/ui/maps/specialized/FALayerSettings", typeof (IFALayerSettingsInvoker));

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Types included in javadocs are not linked.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AotAnalysis", "IL3051:InterfaceTypesToBeAssignableToClassFromSDK", Justification = "Types included in javadocs are not linked.")]
	public IFALayerSettingsInvoker (nint javaReference, global::Android.Runtime.JniHandleOwnership handleOwnership) : base (javaReference, handleOwnership) {}

	static Delegate? cb_getMaxZoom;
#pragma warning disable 0169
	static Delegate GetGetMaxZoomHandler ()
	{
		// The delegate is built on first request and kept in the static field, so later requests
		// get the same instance.
		if (cb_getMaxZoom == null)
			cb_getMaxZoom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetMaxZoom);
		return cb_getMaxZoom!;
	}

	static float n_GetMaxZoom (nint jnienv, nint native__this)
	{
		// DoNotTransfer leaves ownership of the incoming handle with the caller, so no Java
		// reference is taken or released here.
		global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettings __this = global::Java.Lang.Object.GetObject<RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettings> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return __this.MaxZoom;
	}
#pragma warning restore 0169

	static Delegate? cb_getMinZoom;
#pragma warning disable 0169
	static Delegate GetGetMinZoomHandler ()
	{
		if (cb_getMinZoom == null)
			cb_getMinZoom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetMinZoom);
		return cb_getMinZoom!;
	}

	static float n_GetMinZoom (nint jnienv, nint native__this)
	{
		global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettings __this = global::Java.Lang.Object.GetObject<RenvaRex.Core.Kotlin.UI.Maps.Specialized.IFALayerSettings> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return __this.MinZoom;
	}
#pragma warning restore 0169

public unsafe float MaxZoom {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Types included in javadocs are not linked.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AotAnalysis", "IL3051:InterfaceTypesToBeAssignableToClassFromSDK", Justification = "Types included in javadocs are not linked.")]
		get {
			const string __id = "getMaxZoom.()F";
			
			// Null arguments match the empty parameter list; the float returned by the Java method
			// is passed back unchanged.
			return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
		}
	}

	public unsafe float MinZoom {
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Types included in javadocs are not linked.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AotAnalysis", "IL3051:InterfaceTypesToBeAssignableToClassFromSDK", Justification = "Types included in javadocs are not linked.")]
		get {
			const string __id = "getMinZoom.()F";
			
			return _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
		}
	}

}
