/*
 * Lets C# and Java exchange a one-argument callback that reports a boolean weather-loading flag.
 * The interface declares the callback, and the invoker forwards calls on a Java-implemented
 * listener to Java by packing the flag into a single JNI argument. When Java calls a listener
 * implemented in C#, the registered handler returns a cached delegate to
 * n_WeatherLoadingChanged_Z, which resolves the managed listener from its handle and passes the
 * flag on.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;

[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/specialized/WeatherLoadingChangedListener", "", "RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherLoadingChangedListenerInvoker")]
public interface IWeatherLoadingChangedListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
{

	/// <summary>
	/// "(Z)V" means one boolean argument and no result; the handler's marshal delegate
	/// _JniMarshal_PPZ_V follows the same shape.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("weatherLoadingChanged", "(Z)V", "GetWeatherLoadingChanged_ZHandler:RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherLoadingChangedListenerInvoker, RenvaRex.Core.Kotlin")]
	void WeatherLoadingChanged (bool p0);

}

[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/specialized/WeatherLoadingChangedListener", DoNotGenerateAcw=true)]
internal class IWeatherLoadingChangedListenerInvoker : global::Java.Lang.Object, IWeatherLoadingChangedListener {

	static readonly JniPeerMembers _members = new XAPeerMembers ("com/renvarex/ralvatix/ui/maps/specialized/WeatherLoadingChangedListener", typeof (IWeatherLoadingChangedListenerInvoker));

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Types included in javadocs are not linked.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AotAnalysis", "IL3051:InterfaceTypesToBeAssignableToClassFromSDK", Justification = "Types included in javadocs are not linked.")]
	public IWeatherLoadingChangedListenerInvoker (nint javaReference, global::Android.Runtime.JniHandleOwnership handleOwnership) : base (javaReference, handleOwnership) {}

	static Delegate? cb_weatherLoadingChanged_Z;
#pragma warning disable 0169
	static Delegate GetWeatherLoadingChanged_ZHandler ()
	{
		// Created once and cached in the static field, so later registrations receive the same
		// delegate.
		if (cb_weatherLoadingChanged_Z == null)
			cb_weatherLoadingChanged_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_WeatherLoadingChanged_Z);
		return cb_weatherLoadingChanged_Z!;
	}

	static void n_WeatherLoadingChanged_Z (nint jnienv, nint native__this, bool p0)
	{
		// The handle is borrowed (DoNotTransfer), so this lookup neither takes nor releases a Java
		// reference.
		global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherLoadingChangedListener __this = global::Java.Lang.Object.GetObject<RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherLoadingChangedListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		__this.WeatherLoadingChanged (p0);
	}
#pragma warning restore 0169

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Types included in javadocs are not linked.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AotAnalysis", "IL3051:InterfaceTypesToBeAssignableToClassFromSDK", Justification = "Types included in javadocs are not linked.")]
	public unsafe void WeatherLoadingChanged (bool p0)
	{
		const string __id = "weatherLoadingChanged.(Z)V";
		// One stack slot matches the single parameter in the signature; it lives only for this
		// call, which is as long as the invoke needs it.
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		__args [0] = new JniArgumentValue (p0);
		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
	}

}
