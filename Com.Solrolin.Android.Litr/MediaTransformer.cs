/*
 * Wraps the Java MediaTransformer class so .NET code can create it, start transforms, estimate
 * output size, cancel a request and release it. Each call from .NET goes through the same few
 * steps. Arguments are turned into JNI values, with managed wrappers passed by handle and strings
 * and lists turned into temporary local references. The Java method is then called through the
 * shared _members table, and the temporaries are freed in a finally block. In the other direction,
 * each n_ method is a static entry point that Java can call. It rebuilds managed objects from raw
 * handles and forwards to the matching virtual method, so a managed subclass's override runs. The
 * cb_ fields cache these entry points as delegates.
 */
using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/MediaTransformer", DoNotGenerateAcw=true)]
	public class MediaTransformer : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/field[@name='DEFAULT_KEY_FRAME_INTERVAL']"
		[global::Android.Runtime.Register ("DEFAULT_KEY_FRAME_INTERVAL")]
		public const int DefaultKeyFrameInterval = (int) 5;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/field[@name='GRANULARITY_DEFAULT']"
		[global::Android.Runtime.Register ("GRANULARITY_DEFAULT")]
		public const int GranularityDefault = (int) 100;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/field[@name='GRANULARITY_NONE']"
		[global::Android.Runtime.Register ("GRANULARITY_NONE")]
		public const int GranularityNone = (int) 0;

		/// <summary>
		/// This one static table serves every instance and every call in the class. It resolves the
		/// Java class once and looks up method and constructor IDs by their "name.signature"
		/// strings. The type passed here is the managed type treated as the exact binding of that
		/// Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/solrolin/android/litr/MediaTransformer", typeof (MediaTransformer));

		/// <summary>
		/// Raw JNI handle of the Java class object, read from the shared table; it is internal so
		/// other code in this assembly can reach the class without a separate lookup.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the shared table, so every instance of this class and of any managed
		/// subclass resolves Java members through the same cached class and method IDs.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the Java class that counts as this binding's own class,
		/// read from the same table as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with ThresholdClass. The runtime compares an instance's actual
		/// type with it when choosing between virtual and non-virtual JNI dispatch. A managed
		/// subclass that overrides a method and calls base then reaches the Java implementation
		/// instead of looping back into its own override.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists, such as
		/// when one of the n_ methods calls GetObject&lt;MediaTransformer&gt; on a handle. The
		/// transfer value says whether this wrapper takes over the reference it is given.
		/// </summary>
		protected MediaTransformer (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/constructor[@name='MediaTransformer' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MediaTransformer (global::Android.Content.Context context)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means the Java object was already made and bound to this
			// wrapper before the constructor body ran. Creating a second Java object would then
			// orphan the first, so the constructor stops.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// The argument block lives on the stack and is only valid during this call. One
				// slot matches the single Context parameter in the JNI signature.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null context is passed as a zero handle, which Java sees as null; otherwise
				// the wrapper's existing handle is used, with no new reference made.
				__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// base.GetType() gives the runtime type, not MediaTransformer. For a managed
				// subclass, the instance is then made from the subclass's own Java class rather
				// than the plain Java MediaTransformer.
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", base.GetType (), __args);
				// Binding the handle before FinishCreateInstance lets a Java constructor that
				// calls overridden methods find this managed peer. TransferLocalRef hands the
				// local reference to the wrapper, which keeps its own longer-lived reference from
				// then on.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Completes the two-step creation; the signature string has to equal the one given
				// to StartCreateInstance and in the Register attribute, or the constructor lookup
				// fails.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the context wrapper reachable until the JNI calls finish. Otherwise the
				// collector could finalize it and free the Java reference whose raw handle sits in
				// __args.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/constructor[@name='MediaTransformer' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Looper'] and parameter[3][@type='java.util.concurrent.ExecutorService']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/os/Looper;Ljava/util/concurrent/ExecutorService;)V", "")]
		public unsafe MediaTransformer (global::Android.Content.Context context, global::Android.OS.Looper looper, global::Java.Util.Concurrent.IExecutorService executorService)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the one-argument constructor, for an instance already bound to
			// a Java object.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// Three slots, filled in the order of the JNI signature: Context, then Looper,
				// then ExecutorService. Swapping them would pass objects of the wrong Java type.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((looper == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) looper).Handle);
				// The executor crosses as whatever Java object backs the IExecutorService; the
				// cast to Java.Lang.Object assumes the interface is implemented by a Java-backed
				// object.
				__args [2] = new global::Java.Interop.JniArgumentValue ((executorService == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) executorService).Handle);
				// The descriptor string has to match the Register attribute above character for
				// character. That is how this overload is told apart from the one-argument
				// constructor.
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/os/Looper;Ljava/util/concurrent/ExecutorService;)V", base.GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/os/Looper;Ljava/util/concurrent/ExecutorService;)V", this, __args);
			} finally {
				// Every handle-based argument is kept alive until the JNI call returns; the three
				// KeepAlive calls cover the three slots filled above.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (looper);
				global::System.GC.KeepAlive (executorService);
			}
		}

		/// <summary>
		/// Lazily filled cache for the Java-to-managed delegate of cancel, shared by all instances
		/// so the delegate is made at most once in normal use.
		/// </summary>
		static Delegate? cb_cancel_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Cancel names this method as the connector. The runtime calls
		/// it when a Java class backing a managed subclass is set up, and uses the returned
		/// delegate as the native cancel implementation. The first call builds the delegate and
		/// later calls return the cached one.
		/// </summary>
		static Delegate GetCancel_Ljava_lang_String_Handler ()
		{
			if (cb_cancel_Ljava_lang_String_ == null)
				cb_cancel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Cancel_Ljava_lang_String_);
			return cb_cancel_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java with the JNI environment, the Java object and a string reference. The
		/// delegate type cast in the handler has to describe the same parameter list: two handles,
		/// one object reference, and no return value.
		/// </summary>
		static void n_Cancel_Ljava_lang_String_ (nint jnienv, nint native__this, nint native_requestId)
		{
			// DoNotTransfer is used because the reference belongs to the Java caller's frame,
			// which frees it after the call returns. The wrapper must not free it.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.MediaTransformer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Converts the Java string into a .NET string. A null Java string comes back as null,
			// and the ! below only silences the compiler, so Cancel can still receive null.
			string? requestId = global::Android.Runtime.JNIEnv.GetString (native_requestId, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so a managed subclass's override runs, and if that override
			// calls base it ends in the Java implementation.
			__this.Cancel (requestId!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/method[@name='cancel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("cancel", "(Ljava/lang/String;)V", "GetCancel_Ljava_lang_String_Handler")]
		public virtual unsafe void Cancel (string requestId)
		{
			// Makes a Java string local reference from the request id. It has to stay valid until
			// InvokeVirtualVoidMethod returns, which is why it is freed only in finally.
			nint native_requestId = global::Android.Runtime.JNIEnv.NewString (requestId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_requestId);
				// The "cancel.(Ljava/lang/String;)V" key names the method and its signature; the
				// method ID is looked up through _members and reused on later calls.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cancel.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deletes the local reference even if the Java call throws; local references are
				// limited per JNI frame, so leaking them in a loop can exhaust that limit.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestId);
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed delegate of the four-argument size estimate, built on
		/// first request by the handler below.
		/// </summary>
		static Delegate? cb_getEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of the four-argument
		/// GetEstimatedTargetVideoSize; its delegate type describes two handles, four object
		/// references and a long result.
		/// </summary>
		static Delegate GetGetEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_Handler ()
		{
			if (cb_getEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_ == null)
				cb_getEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_J) n_GetEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_);
			return cb_getEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_;
		}

		/// <summary>
		/// Java entry point for the four-argument estimate. It rebuilds each wrapper and returns
		/// the managed method's long directly as the Java long.
		/// </summary>
		static long n_GetEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_ (nint jnienv, nint native__this, nint native_inputUri, nint native_targetVideoFormat, nint native_targetAudioFormat, nint native_transformationOptions)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.MediaTransformer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Each Java argument is wrapped with DoNotTransfer because the Java caller still owns
			// the references; a null handle yields a null wrapper, passed on as-is.
			global::Android.Net.Uri? inputUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_inputUri, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat? targetVideoFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetVideoFormat, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat? targetAudioFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetAudioFormat, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Solrolin.Android.Litr.TransformationOptions? transformationOptions = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions> (native_transformationOptions, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The ! marks only silence nullability warnings; any of the four values can still be
			// null here when Java passed null.
			var __ret = __this.GetEstimatedTargetVideoSize (inputUri!, targetVideoFormat!, targetAudioFormat!, transformationOptions!);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/method[@name='getEstimatedTargetVideoSize' and count(parameter)=4 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='android.media.MediaFormat'] and parameter[3][@type='android.media.MediaFormat'] and parameter[4][@type='com.solrolin.android.litr.TransformationOptions']]"
		[global::Android.Runtime.Register ("getEstimatedTargetVideoSize", "(Landroid/net/Uri;Landroid/media/MediaFormat;Landroid/media/MediaFormat;Lcom/solrolin/android/litr/TransformationOptions;)J", "GetGetEstimatedTargetVideoSize_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationOptions_Handler")]
		public virtual unsafe long GetEstimatedTargetVideoSize (global::Android.Net.Uri inputUri, global::Android.Media.MediaFormat targetVideoFormat, global::Android.Media.MediaFormat targetAudioFormat, global::Com.Solrolin.Android.Litr.TransformationOptions transformationOptions)
		{
			// There are no temporary references to free here, since every argument is an existing
			// wrapper, so the finally block only keeps the wrappers alive.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				// Slot order follows the JNI signature: Uri, video MediaFormat, audio MediaFormat,
				// TransformationOptions. A null argument becomes a zero handle, meaning Java null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((inputUri == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputUri).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((targetVideoFormat == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) targetVideoFormat).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue ((targetAudioFormat == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) targetAudioFormat).Handle);
				__args [3] = new global::Java.Interop.JniArgumentValue ((transformationOptions == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) transformationOptions).Handle);
				// InvokeVirtualInt64Method matches the J return in the signature, so the Java long
				// arrives as a C# long with no conversion.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getEstimatedTargetVideoSize.(Landroid/net/Uri;Landroid/media/MediaFormat;Landroid/media/MediaFormat;Lcom/solrolin/android/litr/TransformationOptions;)J", this, __args);
				return __rm;
			} finally {
				// All four wrappers are kept alive until the call is done, since only their raw
				// handles were copied into the argument block.
				global::System.GC.KeepAlive (inputUri);
				global::System.GC.KeepAlive (targetVideoFormat);
				global::System.GC.KeepAlive (targetAudioFormat);
				global::System.GC.KeepAlive (transformationOptions);
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed delegate of the list-based size estimate.
		/// </summary>
		static Delegate? cb_getEstimatedTargetVideoSize_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the list overload; the delegate takes two handles plus one object
		/// reference and returns a long.
		/// </summary>
		static Delegate GetGetEstimatedTargetVideoSize_Ljava_util_List_Handler ()
		{
			if (cb_getEstimatedTargetVideoSize_Ljava_util_List_ == null)
				cb_getEstimatedTargetVideoSize_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_J) n_GetEstimatedTargetVideoSize_Ljava_util_List_);
			return cb_getEstimatedTargetVideoSize_Ljava_util_List_;
		}

		/// <summary>
		/// Java entry point for the list overload; it wraps the incoming java.util.List so it can
		/// be handed to the managed override.
		/// </summary>
		static long n_GetEstimatedTargetVideoSize_Ljava_util_List_ (nint jnienv, nint native__this, nint native_trackTransforms)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.MediaTransformer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The list is wrapped as IList<TrackTransform> without taking over the reference;
			// reads of its items go through JNI to the Java list.
			global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.TrackTransform>? trackTransforms = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.TrackTransform>.FromJniHandle (native_trackTransforms, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Returns whatever the managed method computes; a null Java list reaches it as null
			// despite the ! mark.
			var __ret = __this.GetEstimatedTargetVideoSize (trackTransforms!);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/method[@name='getEstimatedTargetVideoSize' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.solrolin.android.litr.TrackTransform&gt;']]"
		[global::Android.Runtime.Register ("getEstimatedTargetVideoSize", "(Ljava/util/List;)J", "GetGetEstimatedTargetVideoSize_Ljava_util_List_Handler")]
		public virtual unsafe long GetEstimatedTargetVideoSize (global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.TrackTransform> trackTransforms)
		{
			// Turns the managed list into a JNI local reference to a Java list. This reference is
			// made here, so this method has to delete it.
			nint native_trackTransforms = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.TrackTransform>.ToLocalJniHandle (trackTransforms);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_trackTransforms);
				// The list overload has the (Ljava/util/List;)J signature, so the same Java method
				// name resolves to a different method ID than the four-argument form.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getEstimatedTargetVideoSize.(Ljava/util/List;)J", this, __args);
				return __rm;
			} finally {
				// Frees the local list reference made above; KeepAlive then holds the managed list
				// until this point in case it wraps the Java object passed in.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_trackTransforms);
				global::System.GC.KeepAlive (trackTransforms);
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed delegate of release.
		/// </summary>
		static Delegate? cb_release;
#pragma warning disable 0169
		/// <summary>
		/// Connector for Release; the delegate takes just the environment and object handles and
		/// returns nothing.
		/// </summary>
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Java entry point for release; it forwards straight to the virtual Release so a managed
		/// override runs.
		/// </summary>
		static void n_Release (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.MediaTransformer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.Release ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/method[@name='release' and count(parameter)=0]"
		[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			// Release takes no arguments, so a null argument pointer is passed and nothing needs
			// freeing or keeping alive afterward.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("release.()V", this, null);
		}

		/// <summary>
		/// Cache for the Java-to-managed delegate of the Uri-to-Uri Transform overload.
		/// </summary>
		static Delegate? cb_transform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the Uri-output Transform; the delegate takes two handles and seven object
		/// references and returns void.
		/// </summary>
		static Delegate GetTransform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_Handler ()
		{
			if (cb_transform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_ == null)
				cb_transform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLL_V) n_Transform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_);
			return cb_transform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_;
		}

		/// <summary>
		/// Java entry point for the seven-argument transform that writes to an output Uri. Each
		/// parameter arrives as a raw reference in the order of the Java signature.
		/// </summary>
		static void n_Transform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_ (nint jnienv, nint native__this, nint native_requestId, nint native_inputUri, nint native_outputUri, nint native_targetVideoFormat, nint native_targetAudioFormat, nint native_listener, nint native_transformationOptions)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.MediaTransformer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// The request id comes back as a .NET string and the remaining arguments as wrappers;
			// all are read with DoNotTransfer because the Java caller owns them.
			string? requestId = global::Android.Runtime.JNIEnv.GetString (native_requestId, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri? inputUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_inputUri, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri? outputUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_outputUri, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat? targetVideoFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetVideoFormat, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat? targetAudioFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetAudioFormat, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The listener is fetched through the ITransformationListener interface, so either a
			// Java object or a managed implementation behind a Java callable wrapper can come
			// back.
			global::Com.Solrolin.Android.Litr.ITransformationListener? listener = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.ITransformationListener> (native_listener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Solrolin.Android.Litr.TransformationOptions? transformationOptions = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions> (native_transformationOptions, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual Transform overload whose third parameter is a Uri, chosen by
			// the type of outputUri.
			__this.Transform (requestId!, inputUri!, outputUri!, targetVideoFormat!, targetAudioFormat!, listener!, transformationOptions!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/method[@name='transform' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='android.net.Uri'] and parameter[4][@type='android.media.MediaFormat'] and parameter[5][@type='android.media.MediaFormat'] and parameter[6][@type='com.solrolin.android.litr.TransformationListener'] and parameter[7][@type='com.solrolin.android.litr.TransformationOptions']]"
		[global::Android.Runtime.Register ("transform", "(Ljava/lang/String;Landroid/net/Uri;Landroid/net/Uri;Landroid/media/MediaFormat;Landroid/media/MediaFormat;Lcom/solrolin/android/litr/TransformationListener;Lcom/solrolin/android/litr/TransformationOptions;)V", "GetTransform_Ljava_lang_String_Landroid_net_Uri_Landroid_net_Uri_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_Handler")]
		public virtual unsafe void Transform (string requestId, global::Android.Net.Uri inputUri, global::Android.Net.Uri outputUri, global::Android.Media.MediaFormat targetVideoFormat, global::Android.Media.MediaFormat targetAudioFormat, global::Com.Solrolin.Android.Litr.ITransformationListener listener, global::Com.Solrolin.Android.Litr.TransformationOptions transformationOptions)
		{
			// Only the request id needs a new Java string; the other six arguments are existing
			// wrappers whose handles are reused.
			nint native_requestId = global::Android.Runtime.JNIEnv.NewString (requestId);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [7];
				// Seven slots in signature order: request id, input Uri, output Uri, video format,
				// audio format, listener, options. For example, a null targetAudioFormat puts a
				// zero handle in slot 4 and Java receives null there.
				__args [0] = new global::Java.Interop.JniArgumentValue (native_requestId);
				__args [1] = new global::Java.Interop.JniArgumentValue ((inputUri == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputUri).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue ((outputUri == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) outputUri).Handle);
				__args [3] = new global::Java.Interop.JniArgumentValue ((targetVideoFormat == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) targetVideoFormat).Handle);
				__args [4] = new global::Java.Interop.JniArgumentValue ((targetAudioFormat == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) targetAudioFormat).Handle);
				__args [5] = new global::Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				__args [6] = new global::Java.Interop.JniArgumentValue ((transformationOptions == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) transformationOptions).Handle);
				// The Uri in third place in this descriptor separates this overload from the one
				// that takes an output file path string.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("transform.(Ljava/lang/String;Landroid/net/Uri;Landroid/net/Uri;Landroid/media/MediaFormat;Landroid/media/MediaFormat;Lcom/solrolin/android/litr/TransformationListener;Lcom/solrolin/android/litr/TransformationOptions;)V", this, __args);
			} finally {
				// The request id string is deleted first, then every wrapper is kept alive until
				// the call has returned, matching the seven slots above.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestId);
				global::System.GC.KeepAlive (inputUri);
				global::System.GC.KeepAlive (outputUri);
				global::System.GC.KeepAlive (targetVideoFormat);
				global::System.GC.KeepAlive (targetAudioFormat);
				global::System.GC.KeepAlive (listener);
				global::System.GC.KeepAlive (transformationOptions);
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed delegate of the Transform overload that writes to a file
		/// path.
		/// </summary>
		static Delegate? cb_transform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the file-path Transform. Its delegate type has the same shape as the Uri
		/// overload's, seven references, so only the handler name and descriptor tell them apart.
		/// </summary>
		static Delegate GetTransform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_Handler ()
		{
			if (cb_transform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_ == null)
				cb_transform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLL_V) n_Transform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_);
			return cb_transform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_;
		}

		/// <summary>
		/// Java entry point for the transform whose output target is a file path string rather than
		/// a Uri.
		/// </summary>
		static void n_Transform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_ (nint jnienv, nint native__this, nint native_requestId, nint native_inputUri, nint native_outputFilePath, nint native_targetVideoFormat, nint native_targetAudioFormat, nint native_listener, nint native_transformationOptions)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.MediaTransformer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			string? requestId = global::Android.Runtime.JNIEnv.GetString (native_requestId, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri? inputUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_inputUri, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The output path is converted like the request id, as a .NET string; a null Java
			// string yields null.
			string? outputFilePath = global::Android.Runtime.JNIEnv.GetString (native_outputFilePath, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat? targetVideoFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetVideoFormat, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat? targetAudioFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetAudioFormat, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Solrolin.Android.Litr.ITransformationListener? listener = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.ITransformationListener> (native_listener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Solrolin.Android.Litr.TransformationOptions? transformationOptions = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions> (native_transformationOptions, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual overload whose third parameter is a string, so overrides of
			// the Uri overload are not reached from here.
			__this.Transform (requestId!, inputUri!, outputFilePath!, targetVideoFormat!, targetAudioFormat!, listener!, transformationOptions!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/method[@name='transform' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='android.media.MediaFormat'] and parameter[5][@type='android.media.MediaFormat'] and parameter[6][@type='com.solrolin.android.litr.TransformationListener'] and parameter[7][@type='com.solrolin.android.litr.TransformationOptions']]"
		[global::Android.Runtime.Register ("transform", "(Ljava/lang/String;Landroid/net/Uri;Ljava/lang/String;Landroid/media/MediaFormat;Landroid/media/MediaFormat;Lcom/solrolin/android/litr/TransformationListener;Lcom/solrolin/android/litr/TransformationOptions;)V", "GetTransform_Ljava_lang_String_Landroid_net_Uri_Ljava_lang_String_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Lcom_solrolin_android_litr_TransformationListener_Lcom_solrolin_android_litr_TransformationOptions_Handler")]
		public virtual unsafe void Transform (string requestId, global::Android.Net.Uri inputUri, string outputFilePath, global::Android.Media.MediaFormat targetVideoFormat, global::Android.Media.MediaFormat targetAudioFormat, global::Com.Solrolin.Android.Litr.ITransformationListener listener, global::Com.Solrolin.Android.Litr.TransformationOptions transformationOptions)
		{
			// Two Java strings are made, for the request id and the output path. Each is a local
			// reference that this method owns until the finally block.
			nint native_requestId = global::Android.Runtime.JNIEnv.NewString (requestId);
			nint native_outputFilePath = global::Android.Runtime.JNIEnv.NewString (outputFilePath);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [7];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_requestId);
				__args [1] = new global::Java.Interop.JniArgumentValue ((inputUri == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) inputUri).Handle);
				// The output path slot takes the new string reference instead of a wrapper handle,
				// so it is covered by DeleteLocalRef rather than KeepAlive below.
				__args [2] = new global::Java.Interop.JniArgumentValue (native_outputFilePath);
				__args [3] = new global::Java.Interop.JniArgumentValue ((targetVideoFormat == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) targetVideoFormat).Handle);
				__args [4] = new global::Java.Interop.JniArgumentValue ((targetAudioFormat == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) targetAudioFormat).Handle);
				__args [5] = new global::Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				__args [6] = new global::Java.Interop.JniArgumentValue ((transformationOptions == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) transformationOptions).Handle);
				// The Ljava/lang/String; in third position in the descriptor selects the Java
				// file-path overload.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("transform.(Ljava/lang/String;Landroid/net/Uri;Ljava/lang/String;Landroid/media/MediaFormat;Landroid/media/MediaFormat;Lcom/solrolin/android/litr/TransformationListener;Lcom/solrolin/android/litr/TransformationOptions;)V", this, __args);
			} finally {
				// Both string references are deleted even when the Java call throws; the five
				// wrapper arguments are then kept alive as in the other overloads.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_outputFilePath);
				global::System.GC.KeepAlive (inputUri);
				global::System.GC.KeepAlive (targetVideoFormat);
				global::System.GC.KeepAlive (targetAudioFormat);
				global::System.GC.KeepAlive (listener);
				global::System.GC.KeepAlive (transformationOptions);
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed delegate of the track-list Transform that also takes an
		/// int.
		/// </summary>
		static Delegate? cb_transform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the track-list Transform; its delegate takes two handles, three object
		/// references and one int, and returns void.
		/// </summary>
		static Delegate GetTransform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_IHandler ()
		{
			if (cb_transform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_I == null)
				cb_transform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLI_V) n_Transform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_I);
			return cb_transform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_I;
		}

		/// <summary>
		/// Here granularity arrives as a plain int, not a reference, so it is passed through with
		/// no conversion and no ownership rules.
		/// </summary>
		static void n_Transform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_I (nint jnienv, nint native__this, nint native_requestId, nint native_trackTransforms, nint native_listener, int granularity)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.MediaTransformer> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			string? requestId = global::Android.Runtime.JNIEnv.GetString (native_requestId, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The track list is wrapped without taking over the reference, as in the list-based
			// estimate entry point.
			global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.TrackTransform>? trackTransforms = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.TrackTransform>.FromJniHandle (native_trackTransforms, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Solrolin.Android.Litr.ITransformationListener? listener = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.ITransformationListener> (native_listener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual four-argument Transform; the request id, list and listener
			// may be null even though they are marked with !.
			__this.Transform (requestId!, trackTransforms!, listener!, granularity);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='MediaTransformer']/method[@name='transform' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.List&lt;com.solrolin.android.litr.TrackTransform&gt;'] and parameter[3][@type='com.solrolin.android.litr.TransformationListener'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("transform", "(Ljava/lang/String;Ljava/util/List;Lcom/solrolin/android/litr/TransformationListener;I)V", "GetTransform_Ljava_lang_String_Ljava_util_List_Lcom_solrolin_android_litr_TransformationListener_IHandler")]
		public virtual unsafe void Transform (string requestId, global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.TrackTransform> trackTransforms, global::Com.Solrolin.Android.Litr.ITransformationListener listener, int granularity)
		{
			// Two local references are made here: the request id string and the Java list built
			// from trackTransforms. Both are owned by this method.
			nint native_requestId = global::Android.Runtime.JNIEnv.NewString (requestId);
			nint native_trackTransforms = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.TrackTransform>.ToLocalJniHandle (trackTransforms);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_requestId);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_trackTransforms);
				// The listener is the only argument passed by an existing wrapper handle, which is
				// why it alone gets a KeepAlive below besides the list.
				__args [2] = new global::Java.Interop.JniArgumentValue ((listener == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// The int goes straight into its slot. For example, passing GranularityDefault
				// puts 100 there and GranularityNone puts 0, and Java receives the same number.
				__args [3] = new global::Java.Interop.JniArgumentValue (granularity);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("transform.(Ljava/lang/String;Ljava/util/List;Lcom/solrolin/android/litr/TransformationListener;I)V", this, __args);
			} finally {
				// Both local references are deleted in finally. KeepAlive then holds the managed
				// list and the listener until the Java call has finished using their handles.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_trackTransforms);
				global::System.GC.KeepAlive (trackTransforms);
				global::System.GC.KeepAlive (listener);
			}
		}
	}
}
