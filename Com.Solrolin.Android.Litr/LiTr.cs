/*
 * Wraps three Java classes so managed code can use them through JNI, and lets Java call managed
 * overrides of the builder methods. TransformationOptions reads and writes four Java instance
 * fields, and its nested Builder forwards each setter and Build to the Java methods, returning
 * whatever builder Java returns. CodecUtils forwards static calls, and DiskUtil creates a Java
 * object and reads a long through a virtual getter. Each class keeps one static _members table,
 * keyed by its JNI class name, that every field access, method call and constructor in that class
 * goes through. Any local JNI reference a method creates is released in a finally block after the
 * call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/TransformationOptions", DoNotGenerateAcw=true)]
	public class TransformationOptions : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions']/field[@name='audioFilters']"
		[global::Android.Runtime.Register ("audioFilters")]
		public unsafe global::System.Collections.IList AudioFilters {
			// Reads the Java field and wraps the returned reference in a managed list view over
			// the same Java object.
			get {
				// Ids join the Java member name and its JNI type descriptor with a dot; if they
				// don't match the Java class exactly, the lookup fails when the member is first
				// used.
				const string __id = "audioFilters.Ljava/util/List;";
				
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef hands the local reference returned by GetObjectValue to the
				// wrapper, so this getter must not delete it itself.
				return global::Android.Runtime.JavaList.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Converts the managed list to a local Java handle, stores it in the field, then
			// releases that local handle.
			set {
				const string __id = "audioFilters.Ljava/util/List;";
				// ToLocalJniHandle yields a fresh local reference that this setter owns and must
				// delete.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);;
				try {
					// The Java field keeps its own reference to the list, so deleting the local
					// handle afterwards does not clear the field.
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));

				} finally {
					// Runs even when SetValue throws, so a failed write does not leave the local
					// reference behind in the JNI local reference table.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions']/field[@name='granularity']"
		[global::Android.Runtime.Register ("granularity")]
		public unsafe int Granularity {
			// Reads the int field directly; primitives need no handle conversion or cleanup.
			get {
				const string __id = "granularity.I";
				
				// The "granularity.I" id means the Java field must be declared as int; a type
				// mismatch breaks the lookup.
				var __v = _members.InstanceFields.GetInt32Value (__id, this);
				return __v;
			}
			set {
				const string __id = "granularity.I";
				
				try {
					// The int is copied into the Java field by value, so later changes on the
					// managed side never reach Java.
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions']/field[@name='sourceMediaRange']"
		[global::Android.Runtime.Register ("sourceMediaRange")]
		public unsafe global::Com.Solrolin.Android.Litr.IO.MediaRange SourceMediaRange {
			// Returns the managed peer for the MediaRange object held in the Java field.
			get {
				const string __id = "sourceMediaRange.Lcom/solrolin/android/litr/io/MediaRange;";
				
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// GetObject either finds the managed wrapper already bound to this Java object or
				// makes one, taking over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.IO.MediaRange> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Same pattern as the list setters, but the value is a single Java-backed object
			// rather than a converted collection.
			set {
				const string __id = "sourceMediaRange.Lcom/solrolin/android/litr/io/MediaRange;";
				// Produces a local reference to the object's Java side; it is released in the
				// finally block below.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);;
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));

				} finally {
					// Deleting only the local reference; the Java field still refers to the
					// MediaRange.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions']/field[@name='videoFilters']"
		[global::Android.Runtime.Register ("videoFilters")]
		public unsafe global::System.Collections.IList VideoFilters {
			// Same read path as AudioFilters, for the field whose descriptor is also
			// java/util/List.
			get {
				const string __id = "videoFilters.Ljava/util/List;";
				
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Ownership of the local reference passes to the returned list wrapper.
				return global::Android.Runtime.JavaList.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Same write path as AudioFilters: convert, store, then release the local handle.
			set {
				const string __id = "videoFilters.Ljava/util/List;";
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);;
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));

				} finally {
					// Released in finally so the local reference is freed whether or not the store
					// succeeded.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Handle of the Java class resolved through _members; the new modifier hides the base
		/// class's member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base Java.Lang.Object at this class's lookup table, so inherited calls
			// resolve against TransformationOptions.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Gives the base class the Java class handle of this type for deciding how to dispatch
			// inherited calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type paired with ThresholdClass; both come from the same _members entry.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap a Java object that already exists; transfer says whether the wrapper takes
		/// over the given reference.
		/// </summary>
		protected TransformationOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static and readonly, so it is built once per type before first use and shared by every
		/// instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/TransformationOptions", typeof (TransformationOptions));
		// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions.Builder']"
		[global::Android.Runtime.Register ("com/solrolin/android/litr/TransformationOptions$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Same class handle lookup as the outer class, but through Builder's own _members
			/// table.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Builder's own table, so its calls resolve against the nested Java class and not
				// the outer one.
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Java class handle of the nested builder type, for the base class's dispatch
				// decisions.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				// Managed type matching ThresholdClass for the builder.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder instead of constructing a new one.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions.Builder']/constructor[@name='TransformationOptions.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// JNI signature of a constructor taking no arguments and returning void.
				const string __id = "()V";

				// A handle can already be set when this object is being bound to a Java object
				// created elsewhere; then no second Java object is made.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				{
					// Passing the runtime type lets a managed subclass get a matching Java object
					// instead of a plain builder.
					var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					// Binds the new Java object to this wrapper before the Java constructor
					// finishes, so callbacks made during construction can find this managed peer.
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes construction; it must follow SetHandle, because it works on the
					// handle that SetHandle just stored.
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				}
			}

			/// <summary>
			/// Cached delegate for the Java-to-managed build callback; null until GetBuildHandler
			/// first runs.
			/// </summary>
			static Delegate? cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Named in Build's Register attribute; it supplies the native callback used when a
			/// managed subclass overrides Build.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				// The delegate is created on first request and reused on later ones.
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point when Java calls build on a builder backed by a managed object.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer because native__this belongs to the JNI caller; the existing
				// managed peer is looked up, not adopted.
				global::Com.Solrolin.Android.Litr.TransformationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Calls the virtual Build so any override runs, and returns a new local reference
				// for Java to consume.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/solrolin/android/litr/TransformationOptions;", "GetBuildHandler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TransformationOptions Build ()
			{
				// Descriptor says build takes nothing and returns a TransformationOptions.
				const string __id = "build.()Lcom/solrolin/android/litr/TransformationOptions;";
				// null arguments: build has no parameters, so no argument array is allocated.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The null-forgiving operator assumes Java never returns null here; a null result
				// would still yield a null reference.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Cached callback delegate for setAudioFilters, built lazily like cb_build.
			/// </summary>
			static Delegate? cb_setAudioFilters_Ljava_util_List_;
#pragma warning disable 0169
			/// <summary>
			/// Supplies the native callback named in SetAudioFilters' Register attribute.
			/// </summary>
			static Delegate GetSetAudioFilters_Ljava_util_List_Handler ()
			{
				if (cb_setAudioFilters_Ljava_util_List_ == null)
					cb_setAudioFilters_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetAudioFilters_Ljava_util_List_);
				return cb_setAudioFilters_Ljava_util_List_;
			}

			/// <summary>
			/// Java-to-managed entry for setAudioFilters on a managed subclass.
			/// </summary>
			static IntPtr n_SetAudioFilters_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_audioFilters)
			{
				global::Com.Solrolin.Android.Litr.TransformationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Views the incoming Java list as an IList of IBufferFilter without taking
				// ownership of the caller's reference.
				global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Filter.IBufferFilter> audioFilters = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.Filter.IBufferFilter>.FromJniHandle (native_audioFilters, JniHandleOwnership.DoNotTransfer)!;
				// The virtual call lets an override decide which builder comes back; its result is
				// returned to Java as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.SetAudioFilters (audioFilters));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions.Builder']/method[@name='setAudioFilters' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.solrolin.android.litr.filter.BufferFilter>']]"
			[Register ("setAudioFilters", "(Ljava/util/List;)Lcom/solrolin/android/litr/TransformationOptions$Builder;", "GetSetAudioFilters_Ljava_util_List_Handler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TransformationOptions.Builder SetAudioFilters (global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Filter.IBufferFilter> audioFilters)
			{
				// The list parameter is erased to java/util/List in the descriptor, so the element
				// type is not checked by JNI.
				const string __id = "setAudioFilters.(Ljava/util/List;)Lcom/solrolin/android/litr/TransformationOptions$Builder;";
				// Converts the managed list to a Java list handle; this local reference is owned
				// here and deleted in finally.
				IntPtr native_audioFilters = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.Filter.IBufferFilter>.ToLocalJniHandle (audioFilters);;
				try {
					// One-slot argument array on the stack, matching the single parameter; it
					// lives only for this call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_audioFilters);
					// Virtual invoke so a Java subclass's override of setAudioFilters is honoured.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Java returns a builder for chaining; GetObject returns the existing wrapper
					// if it is the same Java object.
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the converted list's local reference whether the call returned or
					// threw.
					JNIEnv.DeleteLocalRef (native_audioFilters);
					// Keeps the managed list reachable until the Java call has finished using its
					// converted handle.
					global::System.GC.KeepAlive (audioFilters);
				}
			}

			/// <summary>
			/// Cached callback delegate for setGranularity.
			/// </summary>
			static Delegate? cb_setGranularity_I;
#pragma warning disable 0169
			/// <summary>
			/// Supplies the native callback named in SetGranularity's Register attribute.
			/// </summary>
			static Delegate GetSetGranularity_IHandler ()
			{
				if (cb_setGranularity_I == null)
					cb_setGranularity_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetGranularity_I);
				return cb_setGranularity_I;
			}

			/// <summary>
			/// The int arrives by value from JNI, so no conversion or ownership handling is needed.
			/// </summary>
			static IntPtr n_SetGranularity_I (IntPtr jnienv, IntPtr native__this, int granularity)
			{
				global::Com.Solrolin.Android.Litr.TransformationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Dispatches to the virtual SetGranularity and hands the resulting builder back to
				// Java as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.SetGranularity (granularity));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions.Builder']/method[@name='setGranularity' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setGranularity", "(I)Lcom/solrolin/android/litr/TransformationOptions$Builder;", "GetSetGranularity_IHandler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TransformationOptions.Builder SetGranularity (int granularity)
			{
				// Descriptor (I) means the Java parameter is a primitive int.
				const string __id = "setGranularity.(I)Lcom/solrolin/android/litr/TransformationOptions$Builder;";
				// No try/finally here: an int argument creates no JNI reference to release.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (granularity);
				// Virtual invoke with the single int argument.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Returns the builder Java hands back, wrapped as a managed peer.
				return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			/// <summary>
			/// Cached callback delegate for setSourceMediaRange.
			/// </summary>
			static Delegate? cb_setSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_;
#pragma warning disable 0169
			/// <summary>
			/// Supplies the native callback named in SetSourceMediaRange's Register attribute.
			/// </summary>
			static Delegate GetSetSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_Handler ()
			{
				if (cb_setSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_ == null)
					cb_setSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_);
				return cb_setSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_;
			}

			/// <summary>
			/// Java-to-managed entry for setSourceMediaRange.
			/// </summary>
			static IntPtr n_SetSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sourceMediaRange)
			{
				global::Com.Solrolin.Android.Litr.TransformationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Declared nullable: a null Java argument is passed through rather than rejected.
				global::Com.Solrolin.Android.Litr.IO.MediaRange? sourceMediaRange = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.IO.MediaRange> (native_sourceMediaRange, JniHandleOwnership.DoNotTransfer);
				// Calls the virtual setter and returns its result as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.SetSourceMediaRange (sourceMediaRange));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions.Builder']/method[@name='setSourceMediaRange' and count(parameter)=1 and parameter[1][@type='com.solrolin.android.litr.io.MediaRange']]"
			[Register ("setSourceMediaRange", "(Lcom/solrolin/android/litr/io/MediaRange;)Lcom/solrolin/android/litr/TransformationOptions$Builder;", "GetSetSourceMediaRange_Lcom_solrolin_android_litr_io_MediaRange_Handler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TransformationOptions.Builder SetSourceMediaRange (global::Com.Solrolin.Android.Litr.IO.MediaRange? sourceMediaRange)
			{
				// Takes a single MediaRange object and returns the builder.
				const string __id = "setSourceMediaRange.(Lcom/solrolin/android/litr/io/MediaRange;)Lcom/solrolin/android/litr/TransformationOptions$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passes the existing peer's handle directly, or a zero handle for null; no
					// new local reference is created.
					__args [0] = new JniArgumentValue (sourceMediaRange == null ? IntPtr.Zero : ((global::Java.Lang.Object) sourceMediaRange).Handle);
					// Virtual invoke so Java overrides of setSourceMediaRange run.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the builder returned by Java.
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Only KeepAlive is needed: the handle passed was borrowed from the peer, so
					// there is nothing to delete.
					global::System.GC.KeepAlive (sourceMediaRange);
				}
			}

			/// <summary>
			/// Cached callback delegate for setVideoFilters.
			/// </summary>
			static Delegate? cb_setVideoFilters_Ljava_util_List_;
#pragma warning disable 0169
			/// <summary>
			/// Supplies the native callback named in SetVideoFilters' Register attribute.
			/// </summary>
			static Delegate GetSetVideoFilters_Ljava_util_List_Handler ()
			{
				if (cb_setVideoFilters_Ljava_util_List_ == null)
					cb_setVideoFilters_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetVideoFilters_Ljava_util_List_);
				return cb_setVideoFilters_Ljava_util_List_;
			}

			/// <summary>
			/// Java-to-managed entry for setVideoFilters.
			/// </summary>
			static IntPtr n_SetVideoFilters_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_videoFilters)
			{
				global::Com.Solrolin.Android.Litr.TransformationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Views the Java list as IGlFilter elements without taking over the caller's
				// reference.
				global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Filter.IGlFilter> videoFilters = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.Filter.IGlFilter>.FromJniHandle (native_videoFilters, JniHandleOwnership.DoNotTransfer)!;
				// Calls the virtual setter and returns the builder to Java as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.SetVideoFilters (videoFilters));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr']/class[@name='TransformationOptions.Builder']/method[@name='setVideoFilters' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.solrolin.android.litr.filter.GlFilter>']]"
			[Register ("setVideoFilters", "(Ljava/util/List;)Lcom/solrolin/android/litr/TransformationOptions$Builder;", "GetSetVideoFilters_Ljava_util_List_Handler")]
			public virtual unsafe global::Com.Solrolin.Android.Litr.TransformationOptions.Builder SetVideoFilters (global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Filter.IGlFilter> videoFilters)
			{
				// Same erased java/util/List descriptor as setAudioFilters; only the managed
				// element type differs.
				const string __id = "setVideoFilters.(Ljava/util/List;)Lcom/solrolin/android/litr/TransformationOptions$Builder;";
				// Owned local reference to the converted list, released in finally.
				IntPtr native_videoFilters = global::Android.Runtime.JavaList<global::Com.Solrolin.Android.Litr.Filter.IGlFilter>.ToLocalJniHandle (videoFilters);;
				try {
					// Single-argument stack array for the list handle.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_videoFilters);
					// Virtual invoke passing the converted list.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the builder Java returns for chaining.
					return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.TransformationOptions.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Releases the converted list's local reference on every exit path.
					JNIEnv.DeleteLocalRef (native_videoFilters);
					// Keeps the managed list alive until the Java call has returned.
					global::System.GC.KeepAlive (videoFilters);
				}
			}

			/// <summary>
			/// Lookup table for the nested class; its name uses $ as JNI requires for inner
			/// classes.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/TransformationOptions$Builder", typeof (Builder));
		}

	}
}
namespace Com.Solrolin.Android.Litr.Utils {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/utils/CodecUtils", DoNotGenerateAcw=true)]
	public class CodecUtils : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/field[@name='MIME_TYPE_VIDEO_AV1']"
		[Register ("MIME_TYPE_VIDEO_AV1")]
		public const string MimeTypeVideoAv1 = (string) "video/av01";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/field[@name='MIME_TYPE_VIDEO_AVC']"
		[Register ("MIME_TYPE_VIDEO_AVC")]
		public const string MimeTypeVideoAvc = (string) "video/avc";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/field[@name='MIME_TYPE_VIDEO_HEVC']"
		[Register ("MIME_TYPE_VIDEO_HEVC")]
		public const string MimeTypeVideoHevc = (string) "video/hevc";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/field[@name='MIME_TYPE_VIDEO_VP8']"
		[Register ("MIME_TYPE_VIDEO_VP8")]
		public const string MimeTypeVideoVp8 = (string) "video/x-vnd.on2.vp8";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/field[@name='MIME_TYPE_VIDEO_VP9']"
		[Register ("MIME_TYPE_VIDEO_VP9")]
		public const string MimeTypeVideoVp9 = (string) "video/x-vnd.on2.vp9";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/field[@name='UNDEFINED_VALUE']"
		[Register ("UNDEFINED_VALUE")]
		public const int UndefinedValue = (int) -1;

		/// <summary>
		/// Java class handle for CodecUtils, resolved through _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base object at the CodecUtils lookup table.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Java class handle used by the base class when dispatching inherited calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with ThresholdClass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; no public constructor is exposed for this class.
		/// </summary>
		protected CodecUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/method[@name='getAndConfigureCodec' and count(parameter)=6 and parameter[1][@type='android.media.MediaFormat'] and parameter[2][@type='android.view.Surface'] and parameter[3][@type='boolean'] and parameter[4][@type='com.solrolin.android.litr.exception.TrackTranscoderException.Error'] and parameter[5][@type='com.solrolin.android.litr.exception.TrackTranscoderException.Error'] and parameter[6][@type='com.solrolin.android.litr.exception.TrackTranscoderException.Error']]"
		[Register ("getAndConfigureCodec", "(Landroid/media/MediaFormat;Landroid/view/Surface;ZLcom/solrolin/android/litr/exception/TrackTranscoderException$Error;Lcom/solrolin/android/litr/exception/TrackTranscoderException$Error;Lcom/solrolin/android/litr/exception/TrackTranscoderException$Error;)Landroid/media/MediaCodec;", "")]
		public static unsafe global::Android.Media.MediaCodec? GetAndConfigureCodec (global::Android.Media.MediaFormat mediaFormat, global::Android.Views.Surface? surface, bool isEncoder, global::Com.Solrolin.Android.Litr.Exception.TrackTranscoderException.Error? codecNotFoundError, global::Com.Solrolin.Android.Litr.Exception.TrackTranscoderException.Error? codecFormatNotFoundError, global::Com.Solrolin.Android.Litr.Exception.TrackTranscoderException.Error? codecConfigurationError)
		{
			// The descriptor lists all six parameter types and the MediaCodec return type;
			// overload resolution in Java depends on it.
			const string __id = "getAndConfigureCodec.(Landroid/media/MediaFormat;Landroid/view/Surface;ZLcom/solrolin/android/litr/exception/TrackTranscoderException$Error;Lcom/solrolin/android/litr/exception/TrackTranscoderException$Error;Lcom/solrolin/android/litr/exception/TrackTranscoderException$Error;)Landroid/media/MediaCodec;";
			// Every object argument is borrowed from an existing peer, so the finally block only
			// needs KeepAlive calls.
			try {
				// Six stack slots, one per Java parameter, in declaration order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				// mediaFormat is not nullable in the signature, yet a null still becomes a zero
				// handle here.
				__args [0] = new JniArgumentValue (mediaFormat == null ? IntPtr.Zero : ((global::Java.Lang.Object) mediaFormat).Handle);
				__args [1] = new JniArgumentValue (surface == null ? IntPtr.Zero : ((global::Java.Lang.Object) surface).Handle);
				// The bool is passed as a JNI boolean value, with no handle.
				__args [2] = new JniArgumentValue (isEncoder);
				// Each error argument is nullable; null becomes a zero handle.
				__args [3] = new JniArgumentValue (codecNotFoundError == null ? IntPtr.Zero : ((global::Java.Lang.Object) codecNotFoundError).Handle);
				__args [4] = new JniArgumentValue (codecFormatNotFoundError == null ? IntPtr.Zero : ((global::Java.Lang.Object) codecFormatNotFoundError).Handle);
				__args [5] = new JniArgumentValue (codecConfigurationError == null ? IntPtr.Zero : ((global::Java.Lang.Object) codecConfigurationError).Handle);
				// Static call, so no instance is needed; the class is resolved through _members.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The result is nullable and adopts the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Media.MediaCodec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps each object argument reachable until the Java call has returned, since
				// only raw handles were passed.
				global::System.GC.KeepAlive (mediaFormat);
				global::System.GC.KeepAlive (surface);
				global::System.GC.KeepAlive (codecNotFoundError);
				global::System.GC.KeepAlive (codecFormatNotFoundError);
				global::System.GC.KeepAlive (codecConfigurationError);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/method[@name='getHighestSupportedProfile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("getHighestSupportedProfile", "(Ljava/lang/String;Z)I", "")]
		public static unsafe int GetHighestSupportedProfile (string mimeType, bool isEncoder)
		{
			// Two-argument overload; Java picks it by the (String, boolean) descriptor.
			const string __id = "getHighestSupportedProfile.(Ljava/lang/String;Z)I";
			// Creates a new Java string and a local reference to it, which this method owns.
			IntPtr native_mimeType = JNIEnv.NewString (mimeType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_mimeType);
				// isEncoder is passed as a JNI boolean.
				__args [1] = new JniArgumentValue (isEncoder);
				// Static call returning a primitive int, so the result needs no wrapping.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				// Deletes the Java string's local reference even when the call throws.
				JNIEnv.DeleteLocalRef (native_mimeType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='CodecUtils']/method[@name='getHighestSupportedProfile' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='int']]"
		[Register ("getHighestSupportedProfile", "(Ljava/lang/String;ZI)I", "")]
		public static unsafe int GetHighestSupportedProfile (string mimeType, bool isEncoder, int targetProfile)
		{
			// Three-argument overload that also passes targetProfile as an int.
			const string __id = "getHighestSupportedProfile.(Ljava/lang/String;ZI)I";
			// New local Java string, released in finally.
			IntPtr native_mimeType = JNIEnv.NewString (mimeType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_mimeType);
				__args [1] = new JniArgumentValue (isEncoder);
				// targetProfile is passed by value as the third argument.
				__args [2] = new JniArgumentValue (targetProfile);
				// Static int call; the returned value goes straight back to the caller.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				// Releases the string's local reference on every exit path.
				JNIEnv.DeleteLocalRef (native_mimeType);
			}
		}

		/// <summary>
		/// Lookup table for CodecUtils; all of its static calls above go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/utils/CodecUtils", typeof (CodecUtils));
	}
}
namespace Com.Solrolin.Android.Litr.Utils {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='DiskUtil']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/utils/DiskUtil", DoNotGenerateAcw=true)]
	public class DiskUtil : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='DiskUtil']/field[@name='FREE_DISK_SPACE_CHECK_FAILED']"
		[Register ("FREE_DISK_SPACE_CHECK_FAILED")]
		public const long FreeDiskSpaceCheckFailed = (long) -1L;

		/// <summary>
		/// Java class handle for DiskUtil, resolved through _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base object at the DiskUtil lookup table.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Java class handle used by the base class for dispatch decisions.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with ThresholdClass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java DiskUtil reference.
		/// </summary>
		protected DiskUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='DiskUtil']/constructor[@name='DiskUtil' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe DiskUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Signature of the Java constructor that takes no arguments.
			const string __id = "()V";

			// Skips construction when a handle is already bound, so no second Java object is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			{
				// Uses the runtime type so a managed subclass gets a matching Java object.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// Binds the handle first, so the managed peer is registered before the Java
				// constructor completes.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes the Java constructor call for the object bound above.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}
		}

		/// <summary>
		/// Cached callback delegate for the disk space getter.
		/// </summary>
		static Delegate? cb_getAvailableDiskSpaceInDataDirectory;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the native callback named in the property getter's Register attribute.
		/// </summary>
		static Delegate GetGetAvailableDiskSpaceInDataDirectoryHandler ()
		{
			if (cb_getAvailableDiskSpaceInDataDirectory == null)
				cb_getAvailableDiskSpaceInDataDirectory = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetAvailableDiskSpaceInDataDirectory);
			return cb_getAvailableDiskSpaceInDataDirectory;
		}

		/// <summary>
		/// Java-to-managed entry; it returns a primitive long, so no reference conversion is
		/// needed.
		/// </summary>
		static long n_GetAvailableDiskSpaceInDataDirectory (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.Utils.DiskUtil __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Utils.DiskUtil> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the virtual property so a managed override's value is what Java receives.
			return __this.AvailableDiskSpaceInDataDirectory;
		}
#pragma warning restore 0169

		/// <summary>
		/// Exposes the Java getter as a read-only property; each read makes a fresh JNI call.
		/// </summary>
		public virtual unsafe long AvailableDiskSpaceInDataDirectory {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.utils']/class[@name='DiskUtil']/method[@name='getAvailableDiskSpaceInDataDirectory' and count(parameter)=0]"
			[Register ("getAvailableDiskSpaceInDataDirectory", "()J", "GetGetAvailableDiskSpaceInDataDirectoryHandler")]
			get {
				// ()J marks a Java method with no parameters returning long.
				const string __id = "getAvailableDiskSpaceInDataDirectory.()J";
				// Virtual invoke so a Java subclass's override of the getter is honoured.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Lookup table for DiskUtil, shared by its constructor and property.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/utils/DiskUtil", typeof (DiskUtil));
	}
}
