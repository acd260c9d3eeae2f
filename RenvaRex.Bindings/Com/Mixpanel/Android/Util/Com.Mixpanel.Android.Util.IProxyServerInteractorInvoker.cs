/*
 * Lets managed code call a Java ProxyServerInteractor object and forwards calls from Java to a
 * managed implementation for two members: a getter for a string-to-string header map and a
 * response notification that carries a string and an int. All marshalling reads method IDs and the
 * class handle from one static peer-members table. Managed-to-Java calls turn arguments into JNI
 * handles and free the local references they create. Java-to-managed callbacks wrap incoming
 * handles without taking ownership and turn results back into local references. The Get...Handler
 * methods create the delegates for the n_ callbacks on first use and cache them.
 */
#pragma warning disable CS0109

using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Util
{
	[global::Android.Runtime.RegisterAttribute ("com/mixpanel/android/util/ProxyServerInteractor", DoNotGenerateAcw=true)]
	internal class IProxyServerInteractorInvoker : global::Java.Lang.Object, global::Com.Mixpanel.Android.Util.IProxyServerInteractor {
		static readonly JniPeerMembers _members_com_mixpanel_android_util_ProxyServerInteractor =
			new XAPeerMembers ("com/mixpanel/android/util/ProxyServerInteractor", typeof (IProxyServerInteractorInvoker));

		static IntPtr java_class_ref {
			get { return _members_com_mixpanel_android_util_ProxyServerInteractor.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members_com_mixpanel_android_util_ProxyServerInteractor; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members_com_mixpanel_android_util_ProxyServerInteractor.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members_com_mixpanel_android_util_ProxyServerInteractor.ManagedPeerType; }
		}

		public IProxyServerInteractorInvoker (IntPtr t, JniHandleOwnership ta) : base (t, ta) {}

		static Delegate cb_getProxyRequestHeaders_GetProxyRequestHeaders_Ljava_util_Map_;
		/// <summary>
		/// Creates the delegate for n_GetProxyRequestHeaders on first request and reuses the cached
		/// one after that.
		/// </summary>
		static Delegate GetGetProxyRequestHeadersHandler ()
		{
			if (cb_getProxyRequestHeaders_GetProxyRequestHeaders_Ljava_util_Map_ == null)
				cb_getProxyRequestHeaders_GetProxyRequestHeaders_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetProxyRequestHeaders);
			return cb_getProxyRequestHeaders_GetProxyRequestHeaders_Ljava_util_Map_;
		}

		/// <summary>
		/// Reads the managed implementation's ProxyRequestHeaders and converts the dictionary into
		/// a Java Map local reference that is returned to the Java caller.
		/// </summary>
		static IntPtr n_GetProxyRequestHeaders (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Mixpanel.Android.Util.IProxyServerInteractor __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Util.IProxyServerInteractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.ProxyRequestHeaders);
		}

		public unsafe global::System.Collections.Generic.IDictionary<string, string> ProxyRequestHeaders {
			get {
				// The JNI signature says the getter takes no arguments and returns a
				// java.util.Map.
				const string __id = "getProxyRequestHeaders.()Ljava/util/Map;";
				try {
					// Passes null for the argument array because the Java method takes no
					// parameters.
					var __rm = _members_com_mixpanel_android_util_ProxyServerInteractor.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Wraps the returned Map as a string-to-string dictionary that takes over the
					// local reference.
					return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_onProxyResponse_OnProxyResponse_Ljava_lang_String_I_V;
		static Delegate GetOnProxyResponse_Ljava_lang_String_IHandler ()
		{
			if (cb_onProxyResponse_OnProxyResponse_Ljava_lang_String_I_V == null)
				cb_onProxyResponse_OnProxyResponse_Ljava_lang_String_I_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnProxyResponse_Ljava_lang_String_I);
			return cb_onProxyResponse_OnProxyResponse_Ljava_lang_String_I_V;
		}

		/// <summary>
		/// Converts p0 to a managed string without taking over the Java reference, while p1 arrives
		/// as a Java int and is passed on unchanged.
		/// </summary>
		static void n_OnProxyResponse_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Mixpanel.Android.Util.IProxyServerInteractor __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Util.IProxyServerInteractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnProxyResponse (p0, p1);
		}

		public unsafe void OnProxyResponse (string? p0, int p1)
		{
			// Creates a new Java string local reference before the try block so that the finally
			// block can always delete it.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			const string __id = "onProxyResponse.(Ljava/lang/String;I)V";
			try {
				// Two argument slots on the stack, in the order of the signature: first the
				// string, then the int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members_com_mixpanel_android_util_ProxyServerInteractor.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Frees the string's local reference whether the Java call returned normally or
				// threw.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
