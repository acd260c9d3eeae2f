/*
 * Bridges a Java listener interface that delivers FATimelineData, and like the loading listener it
 * works in both directions. The invoker forwards WeatherTimelineChanged to a wrapped Java object
 * and passes data as a JNI reference. Its static native callback wraps both the target and the
 * incoming data before calling the managed implementation. The implementor exposes an object
 * visible to Java, and it raises each callback as the Handler event with the stored sender and a
 * WeatherTimelineChangedEventArgs that holds the data.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;

[global::Android.Runtime.Register ("com/renvarex/facore/ui/maps/specialized/WeatherTimelineChangedListener", DoNotGenerateAcw=true)]
internal class IWeatherTimelineChangedListenerInvoker : global::Java.Lang.Object, IWeatherTimelineChangedListener {

	static readonly JniPeerMembers _members_com_renvarex_facore_ui_maps_specialized_WeatherTimelineChangedListener = new XAPeerMembers ("com/renvarex/facore/ui/maps/specialized/WeatherTimelineChangedListener", typeof (IWeatherTimelineChangedListenerInvoker));

	static IntPtr java_class_ref => _members_com_renvarex_facore_ui_maps_specialized_WeatherTimelineChangedListener.JniPeerType.PeerReference.Handle;

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members_com_renvarex_facore_ui_maps_specialized_WeatherTimelineChangedListener; }
	}

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members_com_renvarex_facore_ui_maps_specialized_WeatherTimelineChangedListener.JniPeerType.PeerReference.Handle; }
	}

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members_com_renvarex_facore_ui_maps_specialized_WeatherTimelineChangedListener.ManagedPeerType; }
	}

	public IWeatherTimelineChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	static Delegate cb_weatherTimelineChanged_WeatherTimelineChanged_Lcom_renvarex_facore_ui_maps_specialized_FATimelineData__V;
#pragma warning disable 0169
	/// <summary>
	/// Builds the marshaling delegate for the native callback only once and caches it in the static
	/// field, so every later request returns the same instance.
	/// </summary>
	static Delegate GetWeatherTimelineChanged_Lcom_renvarex_facore_ui_maps_specialized_FATimelineData_Handler ()
	{
		if (cb_weatherTimelineChanged_WeatherTimelineChanged_Lcom_renvarex_facore_ui_maps_specialized_FATimelineData__V == null)
			cb_weatherTimelineChanged_WeatherTimelineChanged_Lcom_renvarex_facore_ui_maps_specialized_FATimelineData__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WeatherTimelineChanged_Lcom_renvarex_facore_ui_maps_specialized_FATimelineData_);
		return cb_weatherTimelineChanged_WeatherTimelineChanged_Lcom_renvarex_facore_ui_maps_specialized_FATimelineData__V;
	}

	/// <summary>
	/// Java calls this with its own references for the listener and the timeline data, and both are
	/// turned into managed wrappers before dispatch.
	/// </summary>
	static void n_WeatherTimelineChanged_Lcom_renvarex_facore_ui_maps_specialized_FATimelineData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
	{
		var __this = global::Java.Lang.Object.GetObject<global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherTimelineChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Uses DoNotTransfer because the argument's local reference belongs to the JNI call frame,
		// so the wrapper borrows it rather than taking over its release.
		var data = global::Java.Lang.Object.GetObject<global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FATimelineData> (native_data, JniHandleOwnership.DoNotTransfer)!;
		__this.WeatherTimelineChanged (data);
	}
#pragma warning restore 0169

	public unsafe void WeatherTimelineChanged (global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.FATimelineData? data)
	{
		const string __id = "weatherTimelineChanged.(Lcom/renvarex/facore/ui/maps/specialized/FATimelineData;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null data reaches Java as a null reference, because IntPtr.Zero is passed in its
			// place.
			__args [0] = new JniArgumentValue (data == null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
			_members_com_renvarex_facore_ui_maps_specialized_WeatherTimelineChangedListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
			// Keeps data reachable until the Java call returns, so the handle copied into __args
			// is still valid while Java reads it.
			global::System.GC.KeepAlive (data);
		}
	}

}

public class WeatherTimelineChangedEventArgs : EventArgs
{
	/// <summary>
	/// Stores the reference it is given, so Data returns the same wrapper the callback produced and
	/// no copy is made.
	/// </summary>
	FATimelineData data;

	public
	WeatherTimelineChangedEventArgs (FATimelineData data)
	{
		this.data = data;
	}

	public FATimelineData Data => data;
}

[global::Android.Runtime.Register ("mono/com/renvarex/facore/ui/maps/specialized/WeatherTimelineChangedListenerImplementor")]
internal sealed class IWeatherTimelineChangedListenerImplementor : global::Java.Lang.Object, IWeatherTimelineChangedListener {

	public IWeatherTimelineChangedListenerImplementor (object sender) : base (
		IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		const string id = "()V";
		var __r = JniPeerMembers.InstanceMethods.StartCreateInstance (id, GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		JniPeerMembers.InstanceMethods.FinishCreateInstance (id, this, null);

		// sender is kept so that every event raised later reports this object as its source,
		// whatever thread Java calls from.
		this.sender = sender;
	}
						
	object sender;

	public EventHandler<WeatherTimelineChangedEventArgs> Handler;

	public void
	WeatherTimelineChanged (RenvaRex.Core.Kotlin.UI.Maps.Specialized.FATimelineData data)
	{
		// Reading Handler once into a local ensures the null check and the invocation see the same
		// delegate, even if subscribers change concurrently.
		var h = Handler;

		if (h != null)
			h (sender, new WeatherTimelineChangedEventArgs (data));
	}
	/// <summary>
	/// Returns true when Handler has no subscribers, which means a callback on this implementor
	/// would have no effect.
	/// </summary>
	internal static bool __IsEmpty (IWeatherTimelineChangedListenerImplementor value)
	{
		return value.Handler == null;
	}
}
