/*
 * Bridges a Java listener interface that reports a single loading flag, and it works in both
 * directions. The invoker wraps a Java object that implements the interface and forwards
 * WeatherLoadingChanged calls to it. Its static native callback lets Java call into a managed
 * implementation. The implementor is an object visible to Java that turns each callback into a
 * .NET event: it raises Handler with the stored sender and a WeatherLoadingChangedEventArgs that
 * carries the flag.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace RenvaRex.Core.Kotlin.UI.Maps.Specialized;

[global::Android.Runtime.Register ("com/renvarex/facore/ui/maps/specialized/WeatherLoadingChangedListener", DoNotGenerateAcw=true)]
internal class IWeatherLoadingChangedListenerInvoker : global::Java.Lang.Object, IWeatherLoadingChangedListener {

	static readonly JniPeerMembers _members_com_renvarex_facore_ui_maps_specialized_WeatherLoadingChangedListener = new XAPeerMembers ("com/renvarex/facore/ui/maps/specialized/WeatherLoadingChangedListener", typeof (IWeatherLoadingChangedListenerInvoker));

	static IntPtr java_class_ref => _members_com_renvarex_facore_ui_maps_specialized_WeatherLoadingChangedListener.JniPeerType.PeerReference.Handle;

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members_com_renvarex_facore_ui_maps_specialized_WeatherLoadingChangedListener; }
	}

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return _members_com_renvarex_facore_ui_maps_specialized_WeatherLoadingChangedListener.JniPeerType.PeerReference.Handle; }
	}

	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members_com_renvarex_facore_ui_maps_specialized_WeatherLoadingChangedListener.ManagedPeerType; }
	}

	public IWeatherLoadingChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	static Delegate cb_weatherLoadingChanged_WeatherLoadingChanged_Z_V;
#pragma warning disable 0169
	/// <summary>
	/// Creates the marshaling delegate for n_WeatherLoadingChanged_Z on the first request and
	/// caches it in the static field, so later requests reuse that same delegate.
	/// </summary>
	static Delegate GetWeatherLoadingChanged_ZHandler ()
	{
		if (cb_weatherLoadingChanged_WeatherLoadingChanged_Z_V == null)
			cb_weatherLoadingChanged_WeatherLoadingChanged_Z_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_WeatherLoadingChanged_Z);
		return cb_weatherLoadingChanged_WeatherLoadingChanged_Z_V;
	}

	/// <summary>
	/// Entry point for calls from Java: finds the managed object behind native__this without taking
	/// ownership of that reference, then calls its WeatherLoadingChanged with the flag unchanged.
	/// </summary>
	static void n_WeatherLoadingChanged_Z (IntPtr jnienv, IntPtr native__this, bool isLoading)
	{
		var __this = global::Java.Lang.Object.GetObject<global::RenvaRex.Core.Kotlin.UI.Maps.Specialized.IWeatherLoadingChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		__this.WeatherLoadingChanged (isLoading);
	}
#pragma warning restore 0169

	public unsafe void WeatherLoadingChanged (bool isLoading)
	{
		const string __id = "weatherLoadingChanged.(Z)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (isLoading);
			// Dispatches virtually to the Java object's implementation of weatherLoadingChanged,
			// with the bool passed as the single JNI argument.
			_members_com_renvarex_facore_ui_maps_specialized_WeatherLoadingChangedListener.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		} finally {
		}
	}

}

public class WeatherLoadingChangedEventArgs : EventArgs
{
	bool isLoading;

	public
	WeatherLoadingChangedEventArgs (bool isLoading)
	{
		this.isLoading = isLoading;
	}

	public bool IsLoading => isLoading;
}

[global::Android.Runtime.Register ("mono/com/renvarex/facore/ui/maps/specialized/WeatherLoadingChangedListenerImplementor")]
internal sealed class IWeatherLoadingChangedListenerImplementor : global::Java.Lang.Object, IWeatherLoadingChangedListener {

	public IWeatherLoadingChangedListenerImplementor (object sender) : base (
		IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		if (Handle != IntPtr.Zero)
			return;

		const string id = "()V";
		var __r = JniPeerMembers.InstanceMethods.StartCreateInstance (id, GetType (), null);
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		JniPeerMembers.InstanceMethods.FinishCreateInstance (id, this, null);

		// sender is stored only after the Java object exists, and it is passed as the event source
		// on every callback.
		this.sender = sender;
	}
						
	object sender;

	public EventHandler<WeatherLoadingChangedEventArgs> Handler;

	public void
	WeatherLoadingChanged (bool isLoading)
	{
		// Copying Handler to a local first means that a handler removed on another thread between
		// the null check and the call cannot cause a null delegate to be invoked.
		var h = Handler;

		if (h != null)
			h (sender, new WeatherLoadingChangedEventArgs (isLoading));
	}
	/// <summary>
	/// Returns true when no delegate is subscribed to Handler, so a callback on this implementor
	/// would raise nothing.
	/// </summary>
	internal static bool __IsEmpty (IWeatherLoadingChangedListenerImplementor value)
	{
		return value.Handler == null;
	}
}
