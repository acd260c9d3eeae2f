/*
 * Carries a weather timeline callback between Java and C#, in which the listener receives one
 * FATimelineData object. A Java-implemented listener is reached through the invoker, which passes
 * the argument's JNI handle in a single argument slot. A listener implemented in C# is reached
 * from Java through the cached delegate returned by the registered handler; its static method
 * turns both the listener handle and the argument handle into managed objects before calling
 * WeatherTimelineChanged. Unlike the boolean listener, the argument here is an object reference,
 * so it crosses the boundary as a handle rather than as a value.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;

[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/specialized/WeatherTimelineChangedListener", "", "RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherTimelineChangedListenerInvoker")]
public interface IWeatherTimelineChangedListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
{

	/// <summary>
	/// The L...; form in the signature names the Java class of the single object parameter, and the
	/// trailing V means no result.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("weatherTimelineChanged", "(Lcom/renvarex/ralvatix/ui/maps/specialized/FATimelineData;)V", "GetWeatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_Handler:RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherTimelineChangedListenerInvoker, RenvaRex.Core.Kotlin")]
	void WeatherTimelineChanged (global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FATimelineData p0);

}

[global::Android.Runtime.Register ("com/renvarex/ralvatix/ui/maps/specialized/WeatherTimelineChangedListener", DoNotGenerateAcw=true)]
internal class IWeatherTimelineChangedListenerInvoker : global::Java.Lang.Object, IWeatherTimelineChangedListener {

	static readonly JniPeerMembers _members = new XAPeerMembers ("com/renvarex/ralvatix/ui/maps/specialized/WeatherTimelineChangedListener", typeof (IWeatherTimelineChangedListenerInvoker));

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Types included in javadocs are not linked.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AotAnalysis", "IL3051:InterfaceTypesToBeAssignableToClassFromSDK", Justification = "Types included in javadocs are not linked.")]
	public IWeatherTimelineChangedListenerInvoker (nint javaReference, global::Android.Runtime.JniHandleOwnership handleOwnership) : base (javaReference, handleOwnership) {}

	static Delegate? cb_weatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_;
#pragma warning disable 0169
	static Delegate GetWeatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_Handler ()
	{
		if (cb_weatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_ == null)
			cb_weatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WeatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_);
		return cb_weatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_!;
	}

	static void n_WeatherTimelineChanged_Lcom_renvarex_ralvatix_ui_maps_specialized_FATimelineData_ (nint jnienv, nint native__this, nint native_p0)
	{
		global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherTimelineChangedListener __this = global::Java.Lang.Object.GetObject<RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherTimelineChangedListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		// The argument handle is also borrowed, so the managed wrapper it yields does not own the
		// Java reference passed in.
		global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FATimelineData p0 = global::Java.Lang.Object.GetObject<global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FATimelineData> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		__this.WeatherTimelineChanged (p0);
	}
#pragma warning restore 0169

	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "Types included in javadocs are not linked.")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("AotAnalysis", "IL3051:InterfaceTypesToBeAssignableToClassFromSDK", Justification = "Types included in javadocs are not linked.")]
	public unsafe void WeatherTimelineChanged (global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FATimelineData p0)
	{
		const string __id = "weatherTimelineChanged.(Lcom/renvarex/ralvatix/ui/maps/specialized/FATimelineData;)V";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		// A null argument goes to Java as a zero handle, which Java receives as null; otherwise
		// the argument's own handle is passed.
		__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		// Void counterpart of the getter calls: the method is looked up by its id and invoked on
		// the Java object with the one prepared argument.
		_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
	}

}
