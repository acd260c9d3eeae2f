/*
 * Wraps the Java TrackTransform.Builder class so that managed code can configure and create a
 * TrackTransform through JNI. The constructor creates the Java object from a media source, a
 * source track index and a media target. Each Set method passes one value to the matching Java
 * setter and wraps the Builder that Java returns, so calls can be chained before Build asks Java
 * for the finished TrackTransform. Every call finds its Java method through the shared _members
 * table by name and JNI signature. Each n_ method and its Get...Handler pair let Java reach an
 * override of the matching virtual method in a managed subclass, with the delegate cached in a
 * static field.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr {
	public partial class TrackTransform {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']"
		[global::Android.Runtime.Register ("com/solrolin/android/litr/TrackTransform$Builder", DoNotGenerateAcw=true)]
		public partial class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Lookup table for this Java class and its methods, shared by every member below; the
			/// class path must match the Java class exactly, or every type and method lookup fails
			/// at run time.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/TrackTransform$Builder", typeof (Builder));

			/// <summary>
			/// JNI handle of the Java Builder class object, read from _members; it hides the base
			/// member of the same name, so code asking this type gets the Builder class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hands the base Java.Lang.Object code the same _members table, so inherited
			/// invocation resolves methods against the Builder class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType mark this wrapper's own Java class and managed type
			/// for the base runtime, which compares them with an instance's actual type when it
			/// dispatches calls.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java reference that already exists instead of creating a new object;
			/// transfer states whether this wrapper takes ownership of the reference. The runtime
			/// uses it when a Java Builder reaches managed code, as with the values the Set methods
			/// return.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1910:EqualsOverriddenIncorrectly", Justification = "We would be overwiting Java.Lang.Object.Equals(other)")]
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']/constructor[@name='TrackTransform.Builder' and count(parameter)=3 and parameter[1][@type='com.solrolin.android.litr.io.MediaSource'] and parameter[2][@type='int'] and parameter[3][@type='com.solrolin.android.litr.io.MediaTarget']]"
			[Register (".ctor", "(Lcom/solrolin/android/litr/io/MediaSource;ILcom/solrolin/android/litr/io/MediaTarget;)V", "")]
			public unsafe Builder (global::Com.Solrolin.Android.Litr.IO.IMediaSource mediaSource, int sourceTrack, global::Com.Solrolin.Android.Litr.IO.IMediaTarget mediaTarget) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero Handle means a Java object is already bound to this instance, so the
				// constructor stops rather than creating a second one.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The arguments follow the order of the signature string. A null source or
					// target becomes a zero handle, which Java receives as null, and sourceTrack
					// passes as a plain int. A non-null source or target that is not a
					// Java.Lang.Object fails the cast with InvalidCastException.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (mediaSource == null ? IntPtr.Zero : ((global::Java.Lang.Object) mediaSource).Handle);
					__args [1] = new JniArgumentValue (sourceTrack);
					__args [2] = new JniArgumentValue (mediaTarget == null ? IntPtr.Zero : ((global::Java.Lang.Object) mediaTarget).Handle);
					// Creation runs in two steps, and both steps use the same signature and
					// arguments. SetHandle binds this wrapper to the new Java object and takes
					// ownership of its local reference before FinishCreateInstance completes
					// construction.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/solrolin/android/litr/io/MediaSource;ILcom/solrolin/android/litr/io/MediaTarget;)V", ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/solrolin/android/litr/io/MediaSource;ILcom/solrolin/android/litr/io/MediaTarget;)V", this, __args);
				} finally {
					// KeepAlive keeps the managed source and target reachable until the JNI call
					// has used their handles, so a collection during the call cannot release the
					// Java objects behind them.
					global::System.GC.KeepAlive (mediaSource);
					global::System.GC.KeepAlive (mediaTarget);
				}
			}

			/// <summary>
			/// Holds the delegate for Java-to-managed calls of build(); it stays null until
			/// GetBuildHandler first runs.
			/// </summary>
			static Delegate cb_build;
			/// <summary>
			/// Java calls this when it invokes build() on an object whose managed class overrides
			/// Build. It finds the managed wrapper for the Java this without taking ownership,
			/// calls the virtual Build, and returns a new local reference to the result for Java to
			/// use.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Solrolin.Android.Litr.TrackTransform.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			/// <summary>
			/// Build's Register attribute names this method, and the runtime calls it when it
			/// registers native methods. The delegate is created on the first call and reused after
			/// that.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/solrolin/android/litr/TrackTransform;", "GetBuildHandler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TrackTransform Build ()
			{
				// The id is the Java method name, a dot and the JNI signature; it must match the
				// Java declaration, or the lookup fails when the method is called.
				const string __id = "build.()Lcom/solrolin/android/litr/TrackTransform;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives the new wrapper ownership of the returned local
				// reference. The ! only quiets the compiler, so a null from Java still comes back
				// as null.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Cached callback delegate for setDecoder, created by the handler method below.
			/// </summary>
			static Delegate cb_setDecoder_Lcom_solrolin_android_litr_codec_Decoder_;
			/// <summary>
			/// Java calls this when it invokes setDecoder on a managed subclass. It wraps this and
			/// the decoder without taking ownership of either reference, forwards to the virtual
			/// SetDecoder, and returns a local reference to the Builder it gives back.
			/// </summary>
			static IntPtr n_SetDecoder_Lcom_solrolin_android_litr_codec_Decoder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_decoder)
			{
				global::Com.Solrolin.Android.Litr.TrackTransform.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Solrolin.Android.Litr.Codec.IDecoder? decoder = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Codec.IDecoder> (native_decoder, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetDecoder (decoder));
			}

			/// <summary>
			/// Returns the setDecoder callback, creating it on the first call in the same way
			/// GetBuildHandler does.
			/// </summary>
			static Delegate GetSetDecoder_Lcom_solrolin_android_litr_codec_Decoder_Handler ()
			{
				if (cb_setDecoder_Lcom_solrolin_android_litr_codec_Decoder_ == null)
					cb_setDecoder_Lcom_solrolin_android_litr_codec_Decoder_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDecoder_Lcom_solrolin_android_litr_codec_Decoder_);
				return cb_setDecoder_Lcom_solrolin_android_litr_codec_Decoder_;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']/method[@name='setDecoder' and count(parameter)=1 and parameter[1][@type='com.solrolin.android.litr.codec.Decoder']]"
			[Register ("setDecoder", "(Lcom/solrolin/android/litr/codec/Decoder;)Lcom/solrolin/android/litr/TrackTransform$Builder;", "GetSetDecoder_Lcom_solrolin_android_litr_codec_Decoder_Handler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TrackTransform.Builder? SetDecoder (global::Com.Solrolin.Android.Litr.Codec.IDecoder? decoder)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null decoder is passed as a zero handle, which means Java null. Otherwise
					// the decoder's own handle is passed, so it must be a Java.Lang.Object, or the
					// cast throws.
					__args [0] = new JniArgumentValue (decoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) decoder).Handle);
					const string __id = "setDecoder.(Lcom/solrolin/android/litr/codec/Decoder;)Lcom/solrolin/android/litr/TrackTransform$Builder;";
					// The setter result is declared nullable here, unlike the results of Build and
					// SetTargetTrack, which the code asserts are non-null.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the decoder reachable until Java has finished using its handle.
					global::System.GC.KeepAlive (decoder);
				}
			}

			static Delegate cb_setEncoder_Lcom_solrolin_android_litr_codec_Encoder_;
			/// <summary>
			/// Encoder counterpart of n_SetDecoder: it wraps this and the encoder without taking
			/// ownership, calls SetEncoder, and returns a local reference to the result.
			/// </summary>
			static IntPtr n_SetEncoder_Lcom_solrolin_android_litr_codec_Encoder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_encoder)
			{
				global::Com.Solrolin.Android.Litr.TrackTransform.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Solrolin.Android.Litr.Codec.IEncoder? encoder = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Codec.IEncoder> (native_encoder, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetEncoder (encoder));
			}

			/// <summary>
			/// Creates the setEncoder callback once and then reuses it.
			/// </summary>
			static Delegate GetSetEncoder_Lcom_solrolin_android_litr_codec_Encoder_Handler ()
			{
				if (cb_setEncoder_Lcom_solrolin_android_litr_codec_Encoder_ == null)
					cb_setEncoder_Lcom_solrolin_android_litr_codec_Encoder_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetEncoder_Lcom_solrolin_android_litr_codec_Encoder_);
				return cb_setEncoder_Lcom_solrolin_android_litr_codec_Encoder_;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']/method[@name='setEncoder' and count(parameter)=1 and parameter[1][@type='com.solrolin.android.litr.codec.Encoder']]"
			[Register ("setEncoder", "(Lcom/solrolin/android/litr/codec/Encoder;)Lcom/solrolin/android/litr/TrackTransform$Builder;", "GetSetEncoder_Lcom_solrolin_android_litr_codec_Encoder_Handler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TrackTransform.Builder? SetEncoder (global::Com.Solrolin.Android.Litr.Codec.IEncoder? encoder)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The null and cast rules are the same as for SetDecoder: null becomes Java
					// null, and a non-Java object fails the cast.
					__args [0] = new JniArgumentValue (encoder == null ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
					const string __id = "setEncoder.(Lcom/solrolin/android/litr/codec/Encoder;)Lcom/solrolin/android/litr/TrackTransform$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the encoder alive across the JNI call.
					global::System.GC.KeepAlive (encoder);
				}
			}

			static Delegate cb_setRenderer_Lcom_solrolin_android_litr_render_Renderer_;
			/// <summary>
			/// Renderer counterpart of n_SetDecoder, following the same ownership rules.
			/// </summary>
			static IntPtr n_SetRenderer_Lcom_solrolin_android_litr_render_Renderer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_renderer)
			{
				global::Com.Solrolin.Android.Litr.TrackTransform.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Solrolin.Android.Litr.Render.IRenderer? renderer = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Render.IRenderer> (native_renderer, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetRenderer (renderer));
			}

			/// <summary>
			/// Creates the setRenderer callback once and then reuses it.
			/// </summary>
			static Delegate GetSetRenderer_Lcom_solrolin_android_litr_render_Renderer_Handler ()
			{
				if (cb_setRenderer_Lcom_solrolin_android_litr_render_Renderer_ == null)
					cb_setRenderer_Lcom_solrolin_android_litr_render_Renderer_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetRenderer_Lcom_solrolin_android_litr_render_Renderer_);
				return cb_setRenderer_Lcom_solrolin_android_litr_render_Renderer_;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']/method[@name='setRenderer' and count(parameter)=1 and parameter[1][@type='com.solrolin.android.litr.render.Renderer']]"
			[Register ("setRenderer", "(Lcom/solrolin/android/litr/render/Renderer;)Lcom/solrolin/android/litr/TrackTransform$Builder;", "GetSetRenderer_Lcom_solrolin_android_litr_render_Renderer_Handler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TrackTransform.Builder? SetRenderer (global::Com.Solrolin.Android.Litr.Render.IRenderer? renderer)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null renderer reaches Java as null, and a non-null renderer must derive
					// from Java.Lang.Object.
					__args [0] = new JniArgumentValue (renderer == null ? IntPtr.Zero : ((global::Java.Lang.Object) renderer).Handle);
					const string __id = "setRenderer.(Lcom/solrolin/android/litr/render/Renderer;)Lcom/solrolin/android/litr/TrackTransform$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the renderer alive across the JNI call.
					global::System.GC.KeepAlive (renderer);
				}
			}

			static Delegate cb_setTargetFormat_Landroid_media_MediaFormat_;
			/// <summary>
			/// Java calls this for setTargetFormat. It wraps the incoming MediaFormat reference as
			/// the managed Android.Media.MediaFormat without taking ownership, then forwards it.
			/// </summary>
			static IntPtr n_SetTargetFormat_Landroid_media_MediaFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_targetFormat)
			{
				global::Com.Solrolin.Android.Litr.TrackTransform.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Media.MediaFormat? targetFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetFormat, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetTargetFormat (targetFormat));
			}

			/// <summary>
			/// Creates the setTargetFormat callback once and then reuses it.
			/// </summary>
			static Delegate GetSetTargetFormat_Landroid_media_MediaFormat_Handler ()
			{
				if (cb_setTargetFormat_Landroid_media_MediaFormat_ == null)
					cb_setTargetFormat_Landroid_media_MediaFormat_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetTargetFormat_Landroid_media_MediaFormat_);
				return cb_setTargetFormat_Landroid_media_MediaFormat_;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']/method[@name='setTargetFormat' and count(parameter)=1 and parameter[1][@type='android.media.MediaFormat']]"
			[Register ("setTargetFormat", "(Landroid/media/MediaFormat;)Lcom/solrolin/android/litr/TrackTransform$Builder;", "GetSetTargetFormat_Landroid_media_MediaFormat_Handler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TrackTransform.Builder? SetTargetFormat (global::Android.Media.MediaFormat? targetFormat)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A MediaFormat is always a Java.Lang.Object, so this cast cannot fail; a null
					// format still reaches Java as null.
					__args [0] = new JniArgumentValue (targetFormat == null ? IntPtr.Zero : ((global::Java.Lang.Object) targetFormat).Handle);
					const string __id = "setTargetFormat.(Landroid/media/MediaFormat;)Lcom/solrolin/android/litr/TrackTransform$Builder;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the format alive until Java has used its handle.
					global::System.GC.KeepAlive (targetFormat);
				}
			}

			static Delegate cb_setTargetTrack_I;
			/// <summary>
			/// The target track arrives from Java as a plain int, so only this needs to be turned
			/// into a managed wrapper.
			/// </summary>
			static IntPtr n_SetTargetTrack_I (IntPtr jnienv, IntPtr native__this, int targetTrack)
			{
				global::Com.Solrolin.Android.Litr.TrackTransform.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.SetTargetTrack (targetTrack));
			}

			/// <summary>
			/// Creates the setTargetTrack callback once and then reuses it.
			/// </summary>
			static Delegate GetSetTargetTrack_IHandler ()
			{
				if (cb_setTargetTrack_I == null)
					cb_setTargetTrack_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetTargetTrack_I);
				return cb_setTargetTrack_I;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform.Builder']/method[@name='setTargetTrack' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTargetTrack", "(I)Lcom/solrolin/android/litr/TrackTransform$Builder;", "GetSetTargetTrack_IHandler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TrackTransform.Builder SetTargetTrack (int targetTrack)
			{
				// This method has no try/finally because its only argument is an int, so no
				// managed object needs to be kept alive.
				const string __id = "setTargetTrack.(I)Lcom/solrolin/android/litr/TrackTransform$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (targetTrack);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is asserted non-null, unlike the other setters, although a null from
				// Java would still pass through.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

		}
	}
}
