/*
 * Wraps a Java statistics-collector object so managed code can call it, and so calls made on the
 * Java side can reach managed overrides. Calls into Java pack their arguments into stack-allocated
 * JniArgumentValue slots and invoke the Java method through the static _members table, keyed by a
 * method name plus JNI signature string. For the reverse path, each Register attribute names a
 * Get…Handler that lazily builds and caches a delegate to a static n_ method. That n_ method looks
 * up the managed wrapper for the Java object and calls the matching virtual member, so an override
 * in a subclass sees calls made from Java. A wrapper must be bound to a Java object, by one of the
 * constructors, before any member is used.
 */
using Android.Runtime;
using Java.Interop;
using Com.Solrolin.Android.Litr;
using Com.Solrolin.Android.Litr.Analytics;
using Com.Solrolin.Android.Litr.Codec;
using Com.Solrolin.Android.Litr.Filter;
using Com.Solrolin.Android.Litr.Frameextract;
using System;
using System.Collections.Generic;

namespace Com.Solrolin.Android.Litr.Analytics
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.analytics']/class[@name='TransformationStatsCollector']"
	[global::Android.Runtime.Register("com/solrolin/android/litr/analytics/TransformationStatsCollector", DoNotGenerateAcw=true)]
	public class TransformationStatsCollector : global::Java.Lang.Object {
		/// <summary>
		/// The JNI class handle for
		/// com/solrolin/android/litr/analytics/TransformationStatsCollector, taken from the shared
		/// _members cache so the class is looked up only once.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the same static member table that every call in this
		/// class uses, so method lookups are shared across all instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Reports this class's own Java class handle to the base type, paired with
			// ThresholdType below, so both name this exact binding rather than a subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or only borrows it.
		/// </summary>
		protected TransformationStatsCollector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Created once per managed type: it ties the Java class name to this managed type, and
		/// every method call below goes through it, so the lookups for each id string are shared.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/analytics/TransformationStatsCollector", typeof (TransformationStatsCollector));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.analytics']/class[@name='TransformationStatsCollector']/constructor[@name='TransformationStatsCollector' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TransformationStatsCollector () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already bound to this wrapper, so creating a
			// second one here would leave the first unreferenced.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() rather than the fixed base type lets a managed subclass be
				// created as its own registered Java type.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the local reference returned by the creation step, so
				// nothing else may free it.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor only once the handle is set, so any call
				// back into managed code during construction can already find this wrapper.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached on the first request and reused for every later registration of the getStats
		/// callback.
		/// </summary>
		static Delegate cb_getStats;
#pragma warning disable 0169
		/// <summary>
		/// The name of this method appears in the Register attribute on Stats; the runtime calls it
		/// to get the delegate that Java invokes for getStats.
		/// </summary>
		static Delegate GetGetStatsHandler ()
		{
			if (cb_getStats == null)
				cb_getStats = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStats);
			return cb_getStats;
		}

		/// <summary>
		/// Finds the managed wrapper without taking ownership of the Java reference, reads the
		/// virtual Stats (a subclass override if there is one), and turns the IList into a new
		/// local JNI list reference for Java to receive.
		/// </summary>
		static IntPtr n_GetStats (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Stats);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.analytics']/class[@name='TransformationStatsCollector']/method[@name='getStats' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> Stats {
			[global::Android.Runtime.Register ("getStats", "()Ljava/util/List;", "GetGetStatsHandler")]
			get {
				// Method name and JNI signature joined by a dot: "()Ljava/util/List;" means no
				// arguments and a java.util.List result.
				const string __id = "getStats.()Ljava/util/List;";
				try {
					// TransferLocalRef gives the returned JavaList ownership of the result's local
					// reference, and its elements are read as TrackTransformationInfo.
					return global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the addSourceTrack callback, built at most once by the handler
		/// getter below.
		/// </summary>
		static Delegate cb_addSourceTrack_Landroid_media_MediaFormat_;
#pragma warning disable 0169
		static Delegate GetAddSourceTrack_Landroid_media_MediaFormat_Handler ()
		{
			if (cb_addSourceTrack_Landroid_media_MediaFormat_ == null)
				cb_addSourceTrack_Landroid_media_MediaFormat_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddSourceTrack_Landroid_media_MediaFormat_);
			return cb_addSourceTrack_Landroid_media_MediaFormat_;
		}

		/// <summary>
		/// Both the collector and the MediaFormat are wrapped with DoNotTransfer because Java keeps
		/// ownership of those references for the duration of the call.
		/// </summary>
		static void n_AddSourceTrack_Landroid_media_MediaFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceMediaFormat)
		{
			global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat sourceMediaFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_sourceMediaFormat, JniHandleOwnership.DoNotTransfer);
			__this.AddSourceTrack (sourceMediaFormat);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.analytics']/class[@name='TransformationStatsCollector']/method[@name='addSourceTrack' and count(parameter)=1 and parameter[1][@type='android.media.MediaFormat']]"
		[global::Android.Runtime.Register ("addSourceTrack", "(Landroid/media/MediaFormat;)V", "GetAddSourceTrack_Landroid_media_MediaFormat_Handler")]
		public virtual unsafe void AddSourceTrack (global::Android.Media.MediaFormat sourceMediaFormat)
		{
			const string __id = "addSourceTrack.(Landroid/media/MediaFormat;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null format is sent as a zero handle, so Java receives null instead of the
				// call failing at this point.
				__args [0] = new JniArgumentValue ((sourceMediaFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sourceMediaFormat).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed MediaFormat reachable until the Java call has returned, so its
				// handle stays valid while Java uses it.
				GC.KeepAlive (sourceMediaFormat);
			}
		}

		static Delegate cb_increaseTrackProcessingDuration_IJ;
#pragma warning disable 0169
		static Delegate GetIncreaseTrackProcessingDuration_IJHandler ()
		{
			if (cb_increaseTrackProcessingDuration_IJ == null)
				cb_increaseTrackProcessingDuration_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_IncreaseTrackProcessingDuration_IJ);
			return cb_increaseTrackProcessingDuration_IJ;
		}

		/// <summary>
		/// The int track and long duration arrive as plain values, so only the collector reference
		/// needs to be looked up.
		/// </summary>
		static void n_IncreaseTrackProcessingDuration_IJ (IntPtr jnienv, IntPtr native__this, int track, long frameProcessingDuration)
		{
			global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.IncreaseTrackProcessingDuration (track, frameProcessingDuration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.analytics']/class[@name='TransformationStatsCollector']/method[@name='increaseTrackProcessingDuration' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[global::Android.Runtime.Register ("increaseTrackProcessingDuration", "(IJ)V", "GetIncreaseTrackProcessingDuration_IJHandler")]
		public virtual unsafe void IncreaseTrackProcessingDuration (int track, long frameProcessingDuration)
		{
			const string __id = "increaseTrackProcessingDuration.(IJ)V";

			// No try/finally is needed here, because both arguments are primitives and no
			// reference has to be kept alive or freed.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (track);
			__args [1] = new JniArgumentValue (frameProcessingDuration);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate cb_setTargetFormat_ILandroid_media_MediaFormat_;
#pragma warning disable 0169
		static Delegate GetSetTargetFormat_ILandroid_media_MediaFormat_Handler ()
		{
			if (cb_setTargetFormat_ILandroid_media_MediaFormat_ == null)
				cb_setTargetFormat_ILandroid_media_MediaFormat_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_SetTargetFormat_ILandroid_media_MediaFormat_);
			return cb_setTargetFormat_ILandroid_media_MediaFormat_;
		}

		/// <summary>
		/// The track number passes straight through, while the MediaFormat reference is borrowed
		/// and wrapped without taking ownership.
		/// </summary>
		static void n_SetTargetFormat_ILandroid_media_MediaFormat_ (IntPtr jnienv, IntPtr native__this, int track, IntPtr native_mediaFormat)
		{
			global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat mediaFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_mediaFormat, JniHandleOwnership.DoNotTransfer);
			__this.SetTargetFormat (track, mediaFormat);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.analytics']/class[@name='TransformationStatsCollector']/method[@name='setTargetFormat' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.media.MediaFormat']]"
		[global::Android.Runtime.Register ("setTargetFormat", "(ILandroid/media/MediaFormat;)V", "GetSetTargetFormat_ILandroid_media_MediaFormat_Handler")]
		public virtual unsafe void SetTargetFormat (int track, global::Android.Media.MediaFormat mediaFormat)
		{
			const string __id = "setTargetFormat.(ILandroid/media/MediaFormat;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (track);
				// The same null handling as AddSourceTrack applies: a null MediaFormat becomes a
				// zero handle, while track is passed as a Java int.
				__args [1] = new JniArgumentValue ((mediaFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mediaFormat).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the MediaFormat wrapper alive until setTargetFormat returns on the Java
				// side.
				GC.KeepAlive (mediaFormat);
			}
		}

		static Delegate cb_setTrackCodecs_ILjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTrackCodecs_ILjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setTrackCodecs_ILjava_lang_String_Ljava_lang_String_ == null)
				cb_setTrackCodecs_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_SetTrackCodecs_ILjava_lang_String_Ljava_lang_String_);
			return cb_setTrackCodecs_ILjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java strings are copied into managed strings and left owned by Java
		/// (DoNotTransfer), so this callback frees nothing.
		/// </summary>
		static void n_SetTrackCodecs_ILjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, int track, IntPtr native_decoderCodec, IntPtr native_encoderCodec)
		{
			global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Analytics.TransformationStatsCollector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string decoderCodec = global::Android.Runtime.JNIEnv.GetString (native_decoderCodec, JniHandleOwnership.DoNotTransfer);
			string encoderCodec = global::Android.Runtime.JNIEnv.GetString (native_encoderCodec, JniHandleOwnership.DoNotTransfer);
			__this.SetTrackCodecs (track, decoderCodec, encoderCodec);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.analytics']/class[@name='TransformationStatsCollector']/method[@name='setTrackCodecs' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setTrackCodecs", "(ILjava/lang/String;Ljava/lang/String;)V", "GetSetTrackCodecs_ILjava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void SetTrackCodecs (int track, string decoderCodec, string encoderCodec)
		{
			const string __id = "setTrackCodecs.(ILjava/lang/String;Ljava/lang/String;)V";
			// Each managed string becomes a new local Java string reference, owned by this method
			// until the finally block deletes it.
			IntPtr native_decoderCodec = JNIEnv.NewString (decoderCodec);
			IntPtr native_encoderCodec = JNIEnv.NewString (encoderCodec);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (track);
				__args [1] = new JniArgumentValue (native_decoderCodec);
				__args [2] = new JniArgumentValue (native_encoderCodec);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deleting both local references after the call keeps repeated calls from filling
				// the JNI local reference table; this runs even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_decoderCodec);
				JNIEnv.DeleteLocalRef (native_encoderCodec);
			}
		}

	}
}
