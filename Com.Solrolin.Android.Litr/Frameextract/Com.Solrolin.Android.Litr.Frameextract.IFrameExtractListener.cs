/*
 * Binds a Java frame-extraction listener interface with four callbacks (started, extracted,
 * cancelled, error), each of which carries a request id string and a timestamp. The interface is
 * the managed surface. The invoker class wraps a Java object that already implements it, so
 * managed code can call into Java. Its static n_ methods go the other way: Java calls them to
 * reach a managed implementation. The Register connector strings name the handler getters that
 * hand those n_ methods to the runtime as delegates. Each managed-to-Java call caches its method
 * ID on first use, turns the id into a JNI local string, makes the call and then frees that
 * string.
 */
using System;
using System.Linq;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Frameextract
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/interface[@name='FrameExtractListener']"
	[Register ("com/solrolin/android/litr/frameextract/FrameExtractListener", "", "Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker")]
	public interface IFrameExtractListener : IJavaObject, IJavaPeerable {

		/// <summary>
		/// The attribute gives the Java method name, its JNI signature (a String and a long,
		/// returning void) and a connector. The connector names the static getter on the invoker in
		/// assembly LiTr that supplies the native-callable delegate.
		/// </summary>
		[Register ("onCancelled", "(Ljava/lang/String;J)V", "GetOnCancelled_Ljava_lang_String_JHandler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnCancelled (string id, long timestampUs);

		/// <summary>
		/// Same shape as onCancelled, plus a java.lang.Throwable as the third argument.
		/// </summary>
		[Register ("onError", "(Ljava/lang/String;JLjava/lang/Throwable;)V", "GetOnError_Ljava_lang_String_JLjava_lang_Throwable_Handler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnError (string id, long timestampUs, global::Java.Lang.Throwable cause);

		/// <summary>
		/// The third argument here is an android.graphics.Bitmap.
		/// </summary>
		[Register ("onExtracted", "(Ljava/lang/String;JLandroid/graphics/Bitmap;)V", "GetOnExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_Handler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnExtracted (string id, long timestampUs, global::Android.Graphics.Bitmap bitmap);

		[Register ("onStarted", "(Ljava/lang/String;J)V", "GetOnStarted_Ljava_lang_String_JHandler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnStarted (string id, long timestampUs);

	}

	/// <summary>
	/// DoNotGenerateAcw=true means no Java callable wrapper is generated for this class; it only
	/// wraps Java objects that already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/frameextract/FrameExtractListener", DoNotGenerateAcw=true)]
	internal class IFrameExtractListenerInvoker : Java.Lang.Object, IFrameExtractListener {

		/// <summary>
		/// The peer-member cache is keyed to the interface's Java name; java_class_ref reads the
		/// interface class from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/frameextract/FrameExtractListener", typeof (IFrameExtractListenerInvoker));

		/// <summary>
		/// This is a global reference to the runtime class of the wrapped object, not to the
		/// interface. It is set in the constructor, method IDs are looked up against it, and
		/// Dispose frees it.
		/// </summary>
		IntPtr class_ref;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the concrete object's class, not the interface class held in _members.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The interface class itself, which Validate uses for the instance-of check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		public static IFrameExtractListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IFrameExtractListener> (handle, transfer);
		}

		/// <summary>
		/// Validate runs inside the base constructor call, so a handle whose object does not
		/// implement FrameExtractListener throws InvalidCastException before any wrapper state is
		/// set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Concat ("Unable to convert instance of type '", JNIEnv.GetClassNameFromInstance (handle), "' to type '", "com.solrolin.android.litr.frameextract.FrameExtractListener", "'."));
			return handle;
		}

		/// <summary>
		/// Zeroing class_ref after deleting it means a second Dispose skips the delete instead of
		/// freeing the same global reference twice; base disposal runs last.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IFrameExtractListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid in the current JNI
			// frame. It is promoted to a global reference so the later method-ID lookups can use
			// it, and the local reference is deleted right away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// The delegate is cached statically, so it is created once on the first request and reused
		/// after that.
		/// </summary>
		static Delegate cb_onCancelled_Ljava_lang_String_J;
#pragma warning disable 0169
		/// <summary>
		/// Warning 0169 is silenced around these members because no managed code calls them; the
		/// Register connector string refers to them only by name.
		/// </summary>
		static Delegate GetOnCancelled_Ljava_lang_String_JHandler ()
		{
			if (cb_onCancelled_Ljava_lang_String_J == null)
				cb_onCancelled_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long>) n_OnCancelled_Ljava_lang_String_J);
			return cb_onCancelled_Ljava_lang_String_J;
		}

		/// <summary>
		/// Java calls this method. It finds the managed object for native__this without taking
		/// ownership of that reference, turns the Java string into a managed string and forwards
		/// both arguments to the managed OnCancelled.
		/// </summary>
		static void n_OnCancelled_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_id, long timestampUs)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameExtractListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
			__this.OnCancelled (id, timestampUs);
		}
#pragma warning restore 0169

		/// <summary>
		/// This method ID is cached per instance; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_onCancelled_Ljava_lang_String_J;
		/// <summary>
		/// Goes from managed code to Java: it calls onCancelled on the wrapped Java object.
		/// </summary>
		public unsafe void OnCancelled (string id, long timestampUs)
		{
			if (id_onCancelled_Ljava_lang_String_J == IntPtr.Zero)
				id_onCancelled_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "onCancelled", "(Ljava/lang/String;J)V");
			// NewString creates a local reference; it is deleted after the call returns.
			IntPtr native_id = JNIEnv.NewString (id);
			// The argument slots follow the JNI signature order: the string first, then the long.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_id);
			__args [1] = new JValue (timestampUs);
			JNIEnv.CallVoidMethod (Handle, id_onCancelled_Ljava_lang_String_J, __args);
			JNIEnv.DeleteLocalRef (native_id);
		}

		static Delegate cb_onError_Ljava_lang_String_JLjava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetOnError_Ljava_lang_String_JLjava_lang_Throwable_Handler ()
		{
			if (cb_onError_Ljava_lang_String_JLjava_lang_Throwable_ == null)
				cb_onError_Ljava_lang_String_JLjava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_OnError_Ljava_lang_String_JLjava_lang_Throwable_);
			return cb_onError_Ljava_lang_String_JLjava_lang_Throwable_;
		}

		/// <summary>
		/// Wraps the Throwable reference without taking ownership before it is forwarded.
		/// </summary>
		static void n_OnError_Ljava_lang_String_JLjava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id, long timestampUs, IntPtr native_cause)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameExtractListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Throwable cause = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_cause, JniHandleOwnership.DoNotTransfer);
			__this.OnError (id, timestampUs, cause);
		}
#pragma warning restore 0169

		IntPtr id_onError_Ljava_lang_String_JLjava_lang_Throwable_;
		public unsafe void OnError (string id, long timestampUs, global::Java.Lang.Throwable cause)
		{
			if (id_onError_Ljava_lang_String_JLjava_lang_Throwable_ == IntPtr.Zero)
				id_onError_Ljava_lang_String_JLjava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "onError", "(Ljava/lang/String;JLjava/lang/Throwable;)V");
			IntPtr native_id = JNIEnv.NewString (id);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_id);
			__args [1] = new JValue (timestampUs);
			// A null cause is passed as a null Java reference.
			__args [2] = new JValue (cause == null ? IntPtr.Zero : cause.Handle);
			JNIEnv.CallVoidMethod (Handle, id_onError_Ljava_lang_String_JLjava_lang_Throwable_, __args);
			JNIEnv.DeleteLocalRef (native_id);
		}

		static Delegate cb_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_;
#pragma warning disable 0169
		static Delegate GetOnExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_Handler ()
		{
			if (cb_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_ == null)
				cb_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long, IntPtr>) n_OnExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_);
			return cb_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Wraps the Bitmap reference without taking ownership, then forwards the id, timestamp and
		/// bitmap.
		/// </summary>
		static void n_OnExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_id, long timestampUs, IntPtr native_bitmap)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameExtractListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap bitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_bitmap, JniHandleOwnership.DoNotTransfer);
			__this.OnExtracted (id, timestampUs, bitmap);
		}
#pragma warning restore 0169

		IntPtr id_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_;
		public unsafe void OnExtracted (string id, long timestampUs, global::Android.Graphics.Bitmap bitmap)
		{
			if (id_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_ == IntPtr.Zero)
				id_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "onExtracted", "(Ljava/lang/String;JLandroid/graphics/Bitmap;)V");
			IntPtr native_id = JNIEnv.NewString (id);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_id);
			__args [1] = new JValue (timestampUs);
			// The cast to Java.Lang.Object reaches Handle; a null bitmap becomes a null Java
			// reference.
			__args [2] = new JValue (bitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_, __args);
			JNIEnv.DeleteLocalRef (native_id);
		}

		static Delegate cb_onStarted_Ljava_lang_String_J;
#pragma warning disable 0169
		static Delegate GetOnStarted_Ljava_lang_String_JHandler ()
		{
			if (cb_onStarted_Ljava_lang_String_J == null)
				cb_onStarted_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long>) n_OnStarted_Ljava_lang_String_J);
			return cb_onStarted_Ljava_lang_String_J;
		}

		/// <summary>
		/// Java calls this method for onStarted; it marshals the arguments the same way as the
		/// cancelled callback.
		/// </summary>
		static void n_OnStarted_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_id, long timestampUs)
		{
			var __this = global::Java.Lang.Object.GetObject<IFrameExtractListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string id = JNIEnv.GetString (native_id, JniHandleOwnership.DoNotTransfer);
			__this.OnStarted (id, timestampUs);
		}
#pragma warning restore 0169

		IntPtr id_onStarted_Ljava_lang_String_J;
		/// <summary>
		/// Calls onStarted on the wrapped Java object, with the method ID lookup deferred to the
		/// first call.
		/// </summary>
		public unsafe void OnStarted (string id, long timestampUs)
		{
			if (id_onStarted_Ljava_lang_String_J == IntPtr.Zero)
				id_onStarted_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "onStarted", "(Ljava/lang/String;J)V");
			IntPtr native_id = JNIEnv.NewString (id);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_id);
			__args [1] = new JValue (timestampUs);
			JNIEnv.CallVoidMethod (Handle, id_onStarted_Ljava_lang_String_J, __args);
			JNIEnv.DeleteLocalRef (native_id);
		}

	}
}
