/*
 * Wraps a Java exception type for failures opening or reading input media. Managed code can
 * construct it from an error kind, an input Uri and a cause, and read the error kind back. Each
 * member goes through the shared _members table, which resolves the Java class and looks up
 * methods and fields by their name-and-signature ids. The nested Error type wraps the Java enum of
 * error kinds, and its constant is read from a Java static field on each access. Java can also
 * call GetError on a managed subclass through the n_GetError callback.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Exception
{
    /// <summary>
    ///     When the problem is with opening one of the input media files or reading the data from it,
    ///     this exception will be generated.
    /// </summary>
    [Register ("com/solrolin/android/litr/exception/MediaSourceException", DoNotGenerateAcw = true)]
    public unsafe class MediaSourceException : MediaTransformationException {
		/// <summary>
		/// Binds this wrapper to the Java class by its JNI name; every lookup below goes through
		/// this table, so the name must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/exception/MediaSourceException", typeof (MediaSourceException));

		/// <summary>
		/// Hides the base class's class_ref so this type reports the handle of its own Java class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime the Java class and managed type this
		/// wrapper declares, so calls on a managed subclass can be told apart from calls on this
		/// type itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether this wrapper
		/// takes over the reference it is given.
		/// </summary>
		protected MediaSourceException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached so the callback delegate is created once and stays referenced for as long as Java
		/// may call through it.
		/// </summary>
		static Delegate cb_getError;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in GetError's Register attribute; the runtime finds it by that name when
		/// it registers the Java callback.
		/// </summary>
		static Delegate GetGetErrorHandler ()
		{
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Runs when Java calls getError on an object backed by managed code. It finds the managed
		/// wrapper for the Java this without taking over that reference, calls the managed
		/// GetError, and hands the result back to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.Exception.MediaSourceException __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaSourceException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetError ());
		}
#pragma warning restore 0169
		/// <summary>
		///     Gets the error type due to which this exception was thrown.
		/// </summary>
		[Register ("getError", "()Lcom/solrolin/android/litr/exception/MediaSourceException$Error;", "GetGetErrorHandler")]
		public virtual unsafe global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error GetError ()
		{
			const string __id = "getError.()Lcom/solrolin/android/litr/exception/MediaSourceException$Error;";
			// Calls the Java getError through the virtual path; for a managed subclass the runtime
			// uses the threshold type to call the Java implementation directly instead of looping
			// back into n_GetError.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// TransferLocalRef lets the returned wrapper own and release the local reference
			// produced by the call.
			return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		///     Constructs an instance of <see cref="MediaSourceException" />.
		/// </summary>
		///
		/// <param name="error"> 
		///     The error type due to which this exception is thrown.
		/// </param>
		/// <param name="inputUri"> 
		///     The media source for which this exception is being thrown.
		/// </param>
		/// <param name="throwable"> 
		///     The original throwable causing this exception.
		/// </param>
		[Register (".ctor", "(Lcom/solrolin/android/litr/exception/MediaSourceException$Error;Landroid/net/Uri;Ljava/lang/Throwable;)V", "")]
		public MediaSourceException (global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error error, global::Android.Net.Uri inputUri, global::Java.Lang.Throwable throwable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already bound to this instance, so a second
			// one must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null argument reaches Java as a null reference; the casts read the Handle of
				// the Java object behind each wrapper.
				__args [0] = new JniArgumentValue ((object) error == null ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				__args [1] = new JniArgumentValue ((object) inputUri == null ? IntPtr.Zero : ((global::Java.Lang.Object) inputUri).Handle);
				__args [2] = new JniArgumentValue ((object) throwable == null ? IntPtr.Zero : throwable.Handle);
				// StartCreateInstance makes the Java object for the runtime type given by
				// GetType(), and SetHandle binds it to this wrapper as owner of the local
				// reference. FinishCreateInstance then completes construction with the same
				// signature and arguments, so the three steps must stay in this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/solrolin/android/litr/exception/MediaSourceException$Error;Landroid/net/Uri;Ljava/lang/Throwable;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/solrolin/android/litr/exception/MediaSourceException$Error;Landroid/net/Uri;Ljava/lang/Throwable;)V", this, __args);
			} finally {
				// Keeps the argument wrappers reachable until the Java constructor has returned,
				// so their Java references are not released while Java still uses them.
				GC.KeepAlive (error);
				GC.KeepAlive (inputUri);
				GC.KeepAlive (throwable);
			}
		}

		/// <summary>
		///     The various error types which this exception may be thrown due to.
		/// </summary>
		[Register ("com/solrolin/android/litr/exception/MediaSourceException$Error", DoNotGenerateAcw = true)]
		public sealed class Error : global::Java.Lang.Enum {
			/// <summary>
			/// Separate lookup table for the nested Java enum class, named with the $ form that JNI
			/// uses for nested classes.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/exception/MediaSourceException$Error", typeof (Error));

			[Register ("DATA_SOURCE")]
			public static global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error DataSource {
				get {
					// The id joins the Java field name with its type signature; the value is read
					// from Java on every get rather than stored here.
					const string __id = "DATA_SOURCE.Lcom/solrolin/android/litr/exception/MediaSourceException$Error;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Only the runtime wraps Java enum constants this way; managed code cannot create new
			/// Error values.
			/// </summary>
			internal Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("valueOf", "(Ljava/lang/String;)Lcom/solrolin/android/litr/exception/MediaSourceException$Error;", "")]
			public static unsafe global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/solrolin/android/litr/exception/MediaSourceException$Error;";
				// The name becomes a Java string whose local reference is deleted in the finally
				// block, whether valueOf returns or throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Java's enum valueOf throws when no constant has the given name, so an
					// unknown name surfaces as a thrown Java exception rather than a null result.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[Register ("values", "()[Lcom/solrolin/android/litr/exception/MediaSourceException$Error;", "")]
			public static unsafe global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error[] Values ()
			{
				const string __id = "values.()[Lcom/solrolin/android/litr/exception/MediaSourceException$Error;";
				// Java's values returns a new array on each call; GetArray turns it into a managed
				// array of Error wrappers and releases the Java array's local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return (global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Solrolin.Android.Litr.Exception.MediaSourceException.Error));
			}
		}
	}
}
