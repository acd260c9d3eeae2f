/*
 * Wraps the Java TrackTransform class as a read-only view: its properties read the media source
 * and target, the source and target track indexes, the decoder, encoder, renderer and target
 * format from the Java object through JNI. The class has only the protected handle constructor, so
 * instances come from Java, for example from TrackTransform.Builder.Build. Getters that return
 * objects wrap the returned local reference and take ownership of it, while the two int getters
 * return the value directly. Each getter also has an n_ callback and a cached handler delegate, so
 * Java can reach an override of the matching property in a managed subclass.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/TrackTransform", DoNotGenerateAcw=true)]
	public partial class TrackTransform : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the Java TrackTransform class that every member below uses; the class
		/// path must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/TrackTransform", typeof (TrackTransform));

		/// <summary>
		/// JNI handle of the Java TrackTransform class, taken from _members and hiding the base
		/// member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the base invocation code at this class's _members, so inherited calls resolve
		/// against TrackTransform.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base runtime this wrapper's own Java class and
		/// managed type to compare with an instance's actual type.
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
		/// Binds a managed wrapper to an existing Java TrackTransform; transfer decides whether the
		/// wrapper owns that reference. This is how the result of Builder.Build becomes a
		/// TrackTransform.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1910:EqualsOverriddenIncorrectly", Justification = "We would be overwiting Java.Lang.Object.Equals(other)")]
		protected TrackTransform (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the delegate for Java calls of getDecoder; it stays null until the handler first
		/// runs.
		/// </summary>
		static Delegate cb_getDecoder;
		/// <summary>
		/// Java calls this for getDecoder on a managed subclass. It finds the wrapper for this
		/// without taking ownership, reads the virtual Decoder property, and returns a new local
		/// reference for Java.
		/// </summary>
		static IntPtr n_GetDecoder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Decoder);
		}

		/// <summary>
		/// Builds the getDecoder callback on the first request and then returns the same delegate.
		/// </summary>
		static Delegate GetGetDecoderHandler ()
		{
			if (cb_getDecoder == null)
				cb_getDecoder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDecoder);
			return cb_getDecoder;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getDecoder' and count(parameter)=0]"
		public virtual unsafe global::Com.Solrolin.Android.Litr.Codec.IDecoder Decoder {
			// The Register attribute sits on the getter because the Java method is getDecoder,
			// while the managed side exposes it as a property.
			[Register ("getDecoder", "()Lcom/solrolin/android/litr/codec/Decoder;", "GetGetDecoderHandler")]
			get {
				const string __id = "getDecoder.()Lcom/solrolin/android/litr/codec/Decoder;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper takes ownership of the returned reference. The ! is only a compiler
				// assertion, so a decoder that Java never set comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Codec.IDecoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate cb_getEncoder;
		/// <summary>
		/// Encoder counterpart of n_GetDecoder.
		/// </summary>
		static IntPtr n_GetEncoder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Encoder);
		}

		/// <summary>
		/// Creates the getEncoder callback once and then reuses it.
		/// </summary>
		static Delegate GetGetEncoderHandler ()
		{
			if (cb_getEncoder == null)
				cb_getEncoder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEncoder);
			return cb_getEncoder;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getEncoder' and count(parameter)=0]"
		public virtual unsafe global::Com.Solrolin.Android.Litr.Codec.IEncoder Encoder {
			[Register ("getEncoder", "()Lcom/solrolin/android/litr/codec/Encoder;", "GetGetEncoderHandler")]
			get {
				const string __id = "getEncoder.()Lcom/solrolin/android/litr/codec/Encoder;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Same ownership rule as Decoder: the wrapper owns the returned reference, and a
				// null still passes through.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Codec.IEncoder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate cb_getMediaSource;
		/// <summary>
		/// Returns the managed MediaSource to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetMediaSource (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.MediaSource);
		}

		/// <summary>
		/// Creates the getMediaSource callback once and then reuses it.
		/// </summary>
		static Delegate GetGetMediaSourceHandler ()
		{
			if (cb_getMediaSource == null)
				cb_getMediaSource = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMediaSource);
			return cb_getMediaSource;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getMediaSource' and count(parameter)=0]"
		public virtual unsafe global::Com.Solrolin.Android.Litr.IO.IMediaSource MediaSource {
			[Register ("getMediaSource", "()Lcom/solrolin/android/litr/io/MediaSource;", "GetGetMediaSourceHandler")]
			get {
				const string __id = "getMediaSource.()Lcom/solrolin/android/litr/io/MediaSource;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns the source object the Java side holds, wrapped as IMediaSource.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.IO.IMediaSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate cb_getMediaTarget;
		/// <summary>
		/// Returns the managed MediaTarget to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetMediaTarget (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.MediaTarget);
		}

		/// <summary>
		/// Creates the getMediaTarget callback once and then reuses it.
		/// </summary>
		static Delegate GetGetMediaTargetHandler ()
		{
			if (cb_getMediaTarget == null)
				cb_getMediaTarget = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMediaTarget);
			return cb_getMediaTarget;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getMediaTarget' and count(parameter)=0]"
		public virtual unsafe global::Com.Solrolin.Android.Litr.IO.IMediaTarget MediaTarget {
			[Register ("getMediaTarget", "()Lcom/solrolin/android/litr/io/MediaTarget;", "GetGetMediaTargetHandler")]
			get {
				const string __id = "getMediaTarget.()Lcom/solrolin/android/litr/io/MediaTarget;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns the target object the Java side holds, wrapped as IMediaTarget.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.IO.IMediaTarget> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate cb_getRenderer;
		/// <summary>
		/// Returns the managed Renderer to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetRenderer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Renderer);
		}

		/// <summary>
		/// Creates the getRenderer callback once and then reuses it.
		/// </summary>
		static Delegate GetGetRendererHandler ()
		{
			if (cb_getRenderer == null)
				cb_getRenderer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRenderer);
			return cb_getRenderer;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getRenderer' and count(parameter)=0]"
		public virtual unsafe global::Com.Solrolin.Android.Litr.Render.IRenderer Renderer {
			[Register ("getRenderer", "()Lcom/solrolin/android/litr/render/Renderer;", "GetGetRendererHandler")]
			get {
				const string __id = "getRenderer.()Lcom/solrolin/android/litr/render/Renderer;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The renderer is wrapped like the other object getters, and null passes through.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Render.IRenderer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate cb_getSourceTrack;
		/// <summary>
		/// Because the track index is an int, the callback returns the value itself with no
		/// reference conversion.
		/// </summary>
		static int n_GetSourceTrack (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.SourceTrack;
		}

		/// <summary>
		/// Creates the getSourceTrack callback once and then reuses it.
		/// </summary>
		static Delegate GetGetSourceTrackHandler ()
		{
			if (cb_getSourceTrack == null)
				cb_getSourceTrack = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSourceTrack);
			return cb_getSourceTrack;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getSourceTrack' and count(parameter)=0]"
		public virtual unsafe int SourceTrack {
			[Register ("getSourceTrack", "()I", "GetGetSourceTrackHandler")]
			get {
				const string __id = "getSourceTrack.()I";
				// InvokeVirtualInt32Method returns the Java int unchanged, so there is no wrapper
				// and no reference to release.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		static Delegate cb_getTargetFormat;
		/// <summary>
		/// Returns the managed TargetFormat to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetTargetFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.TargetFormat);
		}

		/// <summary>
		/// Creates the getTargetFormat callback once and then reuses it.
		/// </summary>
		static Delegate GetGetTargetFormatHandler ()
		{
			if (cb_getTargetFormat == null)
				cb_getTargetFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTargetFormat);
			return cb_getTargetFormat;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getTargetFormat' and count(parameter)=0]"
		public virtual unsafe global::Android.Media.MediaFormat TargetFormat {
			[Register ("getTargetFormat", "()Landroid/media/MediaFormat;", "GetGetTargetFormatHandler")]
			get {
				const string __id = "getTargetFormat.()Landroid/media/MediaFormat;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Java android.media.MediaFormat is wrapped as the managed
				// Android.Media.MediaFormat type, which takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		static Delegate cb_getTargetTrack;
		/// <summary>
		/// Returns the target track index to Java directly as an int.
		/// </summary>
		static int n_GetTargetTrack (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.TrackTransform __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TrackTransform> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TargetTrack;
		}

		/// <summary>
		/// Creates the getTargetTrack callback once and then reuses it.
		/// </summary>
		static Delegate GetGetTargetTrackHandler ()
		{
			if (cb_getTargetTrack == null)
				cb_getTargetTrack = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTargetTrack);
			return cb_getTargetTrack;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TrackTransform']/method[@name='getTargetTrack' and count(parameter)=0]"
		public virtual unsafe int TargetTrack {
			[Register ("getTargetTrack", "()I", "GetGetTargetTrackHandler")]
			get {
				const string __id = "getTargetTrack.()I";
				// Like SourceTrack, this reads the Java int directly, with no reference
				// conversion.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
	}
}
