/*
 * Lets managed code call the update method of a Java object implementing SuperPropertyUpdate
 * through JNI, and routes calls coming from Java into a managed implementation. Both directions
 * share one static peer-members table that resolves the Java type and looks up method IDs.
 * Outbound calls go through Update, which passes the JSONObject handle and wraps the returned
 * reference. Inbound calls reach n_Update_Lorg_json_JSONObject_, which finds the managed target
 * for the Java handle and returns a new local reference to its result.
 */
#pragma warning disable CS0109

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Mpmetrics
{
	[global::Android.Runtime.RegisterAttribute ("com/mixpanel/android/mpmetrics/SuperPropertyUpdate", DoNotGenerateAcw=true)]
	internal class ISuperPropertyUpdateInvoker : global::Java.Lang.Object, global::Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdate {
		/// <summary>
		/// Built once for the type, and every property and call below reads the Java class handle
		/// and method lookups from it.
		/// </summary>
		static readonly JniPeerMembers _members_com_mixpanel_android_mpmetrics_SuperPropertyUpdate =
			new XAPeerMembers ("com/mixpanel/android/mpmetrics/SuperPropertyUpdate", typeof (ISuperPropertyUpdateInvoker));

		static IntPtr java_class_ref {
			get { return _members_com_mixpanel_android_mpmetrics_SuperPropertyUpdate.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_mixpanel_android_mpmetrics_SuperPropertyUpdate; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_mixpanel_android_mpmetrics_SuperPropertyUpdate.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_mixpanel_android_mpmetrics_SuperPropertyUpdate.ManagedPeerType; }
		}

		public ISuperPropertyUpdateInvoker (IntPtr t, JniHandleOwnership ta) : base (t, ta) {}

		static Delegate cb_update_Update_Lorg_json_JSONObject__Lorg_json_JSONObject_;
		/// <summary>
		/// Creates the JNI-callable delegate for n_Update_Lorg_json_JSONObject_ on first request
		/// and caches it in the static field, so later requests get the same delegate.
		/// </summary>
		static Delegate GetUpdate_Lorg_json_JSONObject_Handler ()
		{
			if (cb_update_Update_Lorg_json_JSONObject__Lorg_json_JSONObject_ == null)
				cb_update_Update_Lorg_json_JSONObject__Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Update_Lorg_json_JSONObject_);
			return cb_update_Update_Lorg_json_JSONObject__Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Neither incoming handle is owned here (DoNotTransfer), so the Java side keeps its
		/// references, and a zero native_p0 becomes a null p0. The managed result is turned into a
		/// fresh local reference because a JNI native method hands its return value back to Java
		/// that way.
		/// </summary>
		static IntPtr n_Update_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdate __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Org.Json.JSONObject? p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Update (p0));
			return __ret;
		}

		public unsafe global::Org.Json.JSONObject? Update (global::Org.Json.JSONObject? p0)
		{
			const string __id = "update.(Lorg/json/JSONObject;)Lorg/json/JSONObject;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Dispatches through the interface method ID, so the Java object's own
				// implementation runs.
				var __rm = _members_com_mixpanel_android_mpmetrics_SuperPropertyUpdate.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned local reference to the wrapper, so it is
				// released there, and a null Java result yields null.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0's managed wrapper reachable until the Java call returns, so its handle
				// cannot be released during the call.
				GC.KeepAlive (p0);
			}
		}

	}
}
