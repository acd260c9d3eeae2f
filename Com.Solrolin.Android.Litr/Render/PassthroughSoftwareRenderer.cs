/*
 * Wraps a Java renderer object so managed code can use it through JNI. Each member looks up the
 * matching Java field, constructor or method by its signature string in the shared static _members
 * table, then calls it on this object's handle. Members whose Register attribute names a handler
 * also get a static delegate, created on first request, so Java can call back into managed code.
 * That callback finds the managed peer for the native handle and forwards to the virtual member,
 * so a managed override answers. The constructor must create the Java instance first, because
 * every other member passes its handle.
 */
using System;
using Android.Runtime;
using Android.Views;
using Java.Interop;
using Com.Solrolin.Android.Litr.Codec;
namespace Com.Solrolin.Android.Litr.Render {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/render/PassthroughSoftwareRenderer", DoNotGenerateAcw=true)]
	public class PassthroughSoftwareRenderer : global::Java.Lang.Object, global::Com.Solrolin.Android.Litr.Render.IRenderer {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']/field[@name='encoder']"
		[Register ("encoder")]
		public global::Com.Solrolin.Android.Litr.Codec.IEncoder Encoder {
			// Reads the Java field by name and type signature. GetObject takes over the returned
			// local reference and wraps it as an IEncoder.
			get { return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Codec.IEncoder> (_members.InstanceFields.GetObjectValue ("encoder.Lcom/solrolin/android/litr/codec/Encoder;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// A local reference is made only for the duration of the store. The finally block
				// deletes it, since the Java field keeps its own reference once set, and the local
				// one would otherwise stay alive until the JNI frame ends.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("encoder.Lcom/solrolin/android/litr/codec/Encoder;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// One lookup table per class, keyed by the Java class name. Every field access, method
		/// call and constructor below resolves its JNI IDs through it, using the signature strings
		/// given.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/render/PassthroughSoftwareRenderer", typeof (PassthroughSoftwareRenderer));

		/// <summary>
		/// Raw JNI handle of the Java class this wrapper is bound to.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Threshold class and type tell the base class which Java class and managed type this
		/// wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer value says whether this wrapper takes over
		/// the reference it is given.
		/// </summary>
		protected PassthroughSoftwareRenderer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']/constructor[@name='PassthroughSoftwareRenderer' and count(parameter)=1 and parameter[1][@type='com.solrolin.android.litr.codec.Encoder']]"
		[Register (".ctor", "(Lcom/solrolin/android/litr/codec/Encoder;)V", "")]
		public unsafe PassthroughSoftwareRenderer (global::Com.Solrolin.Android.Litr.Codec.IEncoder encoder) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lcom/solrolin/android/litr/codec/Encoder;)V";

			// A non-zero handle means a Java object is already attached, so no second instance is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One stack slot holds the encoder's handle. A null encoder is passed as a zero
				// handle, which is a Java null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((encoder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) encoder).Handle);
				// The runtime type is passed so that, for a managed subclass, creation can target
				// that subclass rather than this class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// The handle is stored before FinishCreateInstance, so the wrapper is already tied
				// to the Java object when construction completes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate, built at most once and then reused.
		/// </summary>
		static Delegate cb_hasFilters;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the hasFilters registration. Java calls to that method reach
		/// n_HasFilters through the delegate returned here.
		/// </summary>
		static Delegate GetHasFiltersHandler ()
		{
			if (cb_hasFilters == null)
				cb_hasFilters = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasFilters);
			return cb_hasFilters;
		}

		static bool n_HasFilters (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed peer without taking ownership of the incoming handle, then
			// reads the virtual property so an override supplies the answer.
			global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasFilters;
		}
#pragma warning restore 0169

		public virtual unsafe bool HasFilters {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']/method[@name='hasFilters' and count(parameter)=0]"
			[Register ("hasFilters", "()Z", "GetHasFiltersHandler")]
			get {
				const string __id = "hasFilters.()Z";
				try {
					// No arguments, so null is passed instead of an argument buffer.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getInputSurface;
#pragma warning disable 0169
		static Delegate GetGetInputSurfaceHandler ()
		{
			if (cb_getInputSurface == null)
				cb_getInputSurface = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInputSurface);
			return cb_getInputSurface;
		}

		static IntPtr n_GetInputSurface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java expects a local reference as the return value, so the managed Surface is
			// converted back to one.
			return JNIEnv.ToLocalJniHandle (__this.InputSurface);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']/method[@name='getInputSurface' and count(parameter)=0]"
		public virtual unsafe global::Android.Views.Surface InputSurface {
			[Register ("getInputSurface", "()Landroid/view/Surface;", "GetGetInputSurfaceHandler")]
			get {
				const string __id = "getInputSurface.()Landroid/view/Surface;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The wrapper takes over the local reference returned by the call.
					return global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_init_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_;
#pragma warning disable 0169
		static Delegate GetInit_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Handler ()
		{
			if (cb_init_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_ == null)
				cb_init_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Init_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_);
			return cb_init_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_;
		}

		/// <summary>
		/// Entry point for Java calls to init. Each of the three handles is wrapped without taking
		/// ownership, and the call goes to the virtual Init.
		/// </summary>
		static void n_Init_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_outputSurface, IntPtr native_sourceMediaFormat, IntPtr native_targetMediaFormat)
		{
			global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.Surface outputSurface = global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (native_outputSurface, JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat sourceMediaFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_sourceMediaFormat, JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaFormat targetMediaFormat = global::Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (native_targetMediaFormat, JniHandleOwnership.DoNotTransfer);
			__this.Init (outputSurface, sourceMediaFormat, targetMediaFormat);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']/method[@name='init' and count(parameter)=3 and parameter[1][@type='android.view.Surface'] and parameter[2][@type='android.media.MediaFormat'] and parameter[3][@type='android.media.MediaFormat']]"
		[Register ("init", "(Landroid/view/Surface;Landroid/media/MediaFormat;Landroid/media/MediaFormat;)V", "GetInit_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Handler")]
		public virtual unsafe void Init (global::Android.Views.Surface outputSurface, global::Android.Media.MediaFormat sourceMediaFormat, global::Android.Media.MediaFormat targetMediaFormat)
		{
			const string __id = "init.(Landroid/view/Surface;Landroid/media/MediaFormat;Landroid/media/MediaFormat;)V";
			try {
				// Three slots, filled in the Java signature's parameter order. Any null argument
				// becomes a zero handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((outputSurface == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outputSurface).Handle);
				__args [1] = new JniArgumentValue ((sourceMediaFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sourceMediaFormat).Handle);
				__args [2] = new JniArgumentValue ((targetMediaFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object) targetMediaFormat).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// The empty handler name means no managed callback is registered for this method, unlike
		/// the other members.
		/// </summary>
		[Register ("onMediaFormatChanged", "(Landroid/media/MediaFormat;Landroid/media/MediaFormat;)V", "")]
		public virtual unsafe void OnMediaFormatChanged (global::Android.Media.MediaFormat sourceMediaFormat, global::Android.Media.MediaFormat targetMediaFormat)
		{
			const string __id = "onMediaFormatChanged.(Landroid/media/MediaFormat;Landroid/media/MediaFormat;)V";
			try {
				// Two slots: source format first, target format second, matching the Java
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((sourceMediaFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sourceMediaFormat).Handle);
				__args [1] = new JniArgumentValue ((targetMediaFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object) targetMediaFormat).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_release;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the release callback, created on first use and cached in cb_release.
		/// </summary>
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
			return cb_release;
		}

		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the Java release call to the virtual Release, so an override runs.
			__this.Release ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			const string __id = "release.()V";
			try {
				// No parameters, so null is passed for the argument buffer.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_renderFrame_Lcom_solrolin_android_litr_codec_Frame_J;
#pragma warning disable 0169
		static Delegate GetRenderFrame_Lcom_solrolin_android_litr_codec_Frame_JHandler ()
		{
			if (cb_renderFrame_Lcom_solrolin_android_litr_codec_Frame_J == null)
				cb_renderFrame_Lcom_solrolin_android_litr_codec_Frame_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJ_V) n_RenderFrame_Lcom_solrolin_android_litr_codec_Frame_J);
			return cb_renderFrame_Lcom_solrolin_android_litr_codec_Frame_J;
		}

		/// <summary>
		/// The presentation time arrives as a raw long and is forwarded unchanged. Only the frame
		/// handle is wrapped, without taking ownership.
		/// </summary>
		static void n_RenderFrame_Lcom_solrolin_android_litr_codec_Frame_J (IntPtr jnienv, IntPtr native__this, IntPtr native_frame, long presentationTimeNs)
		{
			global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Render.PassthroughSoftwareRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Solrolin.Android.Litr.Codec.Frame frame = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Codec.Frame> (native_frame, JniHandleOwnership.DoNotTransfer);
			__this.RenderFrame (frame, presentationTimeNs);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.render']/class[@name='PassthroughSoftwareRenderer']/method[@name='renderFrame' and count(parameter)=2 and parameter[1][@type='com.solrolin.android.litr.codec.Frame'] and parameter[2][@type='long']]"
		[Register ("renderFrame", "(Lcom/solrolin/android/litr/codec/Frame;J)V", "GetRenderFrame_Lcom_solrolin_android_litr_codec_Frame_JHandler")]
		public virtual unsafe void RenderFrame (global::Com.Solrolin.Android.Litr.Codec.Frame frame, long presentationTimeNs)
		{
			const string __id = "renderFrame.(Lcom/solrolin/android/litr/codec/Frame;J)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null frame is sent as a zero handle. Otherwise the frame's own handle is used.
				__args [0] = new JniArgumentValue ((frame == null) ? IntPtr.Zero : frame.Handle);
				// The long goes across as the J argument unchanged; for example, 1500000 ns
				// arrives in Java as 1500000.
				__args [1] = new JniArgumentValue (presentationTimeNs);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
