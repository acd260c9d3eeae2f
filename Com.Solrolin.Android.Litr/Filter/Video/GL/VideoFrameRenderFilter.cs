/*
 * Wraps a Java frame render filter that draws video frames with a vertex and fragment shader pair
 * and a set of ShaderParameter objects, optionally with a Transform. Construction copies the
 * shader texts and parameters into Java objects and runs the matching Java constructor. Init,
 * InitInputFrameTexture, SetVpMatrix, Apply and Release each forward to the Java method of the
 * same name, and the static n_ methods carry calls the other way, from Java into managed
 * overrides. Float arrays cross the boundary as copies, and after each call the array is copied
 * back so changes made by the callee reach the caller.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Filter.Video.GL {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl']/class[@name='VideoFrameRenderFilter']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/VideoFrameRenderFilter", DoNotGenerateAcw=true)]
	public class VideoFrameRenderFilter : global::Java.Lang.Object, global::Com.Solrolin.Android.Litr.Filter.IGlFrameRenderFilter, global::Com.Solrolin.Android.Litr.Filter.IGlFilter {

		/// <summary>
		/// Places each vertex with uMVPMatrix and hands the texture coordinate, transformed by
		/// uSTMatrix, to the fragment stage as vTextureCoord; as a C# const its text is built into
		/// subclasses that pass it to a constructor.
		/// </summary>
		[Register ("DEFAULT_VERTEX_SHADER")]
		protected const string DefaultVertexShader = "uniform mat4 uMVPMatrix;\nuniform mat4 uSTMatrix;\nattribute vec4 aPosition;\nattribute vec4 aTextureCoord;\nvarying vec2 vTextureCoord;\nvoid main()\n{\ngl_Position = uMVPMatrix * aPosition;\nvTextureCoord = (uSTMatrix * aTextureCoord).xy;\n}";

		/// <summary>
		/// Colors each fragment straight from the external OES texture sTexture at vTextureCoord;
		/// samplerExternalOES needs the GL_OES_EGL_image_external extension, which the first shader
		/// line requires.
		/// </summary>
		[Register ("DEFAULT_FRAGMENT_SHADER")]
		protected const string DefaultFragmentShader = "#extension GL_OES_EGL_image_external : require\nprecision mediump float;\nvarying vec2 vTextureCoord;\nuniform samplerExternalOES sTexture;\nvoid main()\n{\ngl_FragColor = texture2D(sTexture, vTextureCoord);\n}";

		/// <summary>
		/// Callback delegates cached by the Get...Handler methods; each stays null until first
		/// requested and is reused after that.
		/// </summary>
		private static Delegate cb_apply_J;
		private static Delegate cb_init;
		private static Delegate cb_initInputFrameTexture_IarrayF;
		private static Delegate cb_release;
		private static Delegate cb_setVpMatrix_arrayFI;
		/// <summary>
		/// Handle of the Java class object this binding targets.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name this binding's Java class and managed type; the
		/// call helpers compare them with the instance's actual type to pick virtual or non-virtual
		/// dispatch.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object, as when Java code creates the filter first and the
		/// runtime builds its managed peer.
		/// </summary>
		protected VideoFrameRenderFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table for the Java class; every constructor and method below resolves its JNI
		/// signature through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/VideoFrameRenderFilter", typeof (VideoFrameRenderFilter));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl']/class[@name='VideoFrameRenderFilter']/constructor[@name='VideoFrameRenderFilter' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.solrolin.android.litr.filter.video.gl.parameter.ShaderParameter[]']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;[Lcom/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter;)V", "")]
		protected unsafe VideoFrameRenderFilter (string vertexShader, string fragmentShader, global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter[] shaderParameters) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists, so no second one is made.
			if (Handle != IntPtr.Zero)
				return;
			// Each argument becomes a temporary Java object: two strings and a new Java array
			// holding the handles of shaderParameters.
			IntPtr native_vertexShader = JNIEnv.NewString (vertexShader);
			IntPtr native_fragmentShader = JNIEnv.NewString (fragmentShader);
			IntPtr native_shaderParameters = JNIEnv.NewArray (shaderParameters);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_vertexShader);
				__args [1] = new JniArgumentValue (native_fragmentShader);
				__args [2] = new JniArgumentValue (native_shaderParameters);
				// The signature lists String, String and ShaderParameter[] in argument order and
				// must match the one given to FinishCreateInstance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;[Lcom/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;[Lcom/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_vertexShader);
				JNIEnv.DeleteLocalRef (native_fragmentShader);
				// Only a non-null array has a Java copy, so only then is it copied back and its
				// local reference freed.
				if (shaderParameters != null) {
					// Copies the Java array's elements back into shaderParameters, so any element
					// the Java constructor replaced shows up in the managed array.
					JNIEnv.CopyArray (native_shaderParameters, shaderParameters);
					JNIEnv.DeleteLocalRef (native_shaderParameters);
				}
				// Keeps the managed array, and through it each parameter's peer, reachable until
				// the Java call has finished with their handles.
				global::System.GC.KeepAlive (shaderParameters);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl']/class[@name='VideoFrameRenderFilter']/constructor[@name='VideoFrameRenderFilter' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.solrolin.android.litr.filter.video.gl.parameter.ShaderParameter[]'] and parameter[4][@type='com.solrolin.android.litr.filter.Transform']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;[Lcom/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter;Lcom/solrolin/android/litr/filter/Transform;)V", "")]
		protected unsafe VideoFrameRenderFilter (string vertexShader, string fragmentShader, global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter[] shaderParameters, global::Com.Solrolin.Android.Litr.Filter.Transform transform) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same steps as the three-argument constructor, with transform as a fourth argument.
			if (Handle != IntPtr.Zero)
				return;
			IntPtr native_vertexShader = JNIEnv.NewString (vertexShader);
			IntPtr native_fragmentShader = JNIEnv.NewString (fragmentShader);
			IntPtr native_shaderParameters = JNIEnv.NewArray (shaderParameters);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_vertexShader);
				__args [1] = new JniArgumentValue (native_fragmentShader);
				__args [2] = new JniArgumentValue (native_shaderParameters);
				// A null transform becomes a null Java reference; otherwise its handle is passed,
				// which requires transform to be a Java.Lang.Object.
				__args [3] = new JniArgumentValue ((transform == null) ? IntPtr.Zero : ((global::Java.Lang.Object) transform).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;[Lcom/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter;Lcom/solrolin/android/litr/filter/Transform;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;[Lcom/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter;Lcom/solrolin/android/litr/filter/Transform;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_vertexShader);
				JNIEnv.DeleteLocalRef (native_fragmentShader);
				if (shaderParameters != null) {
					JNIEnv.CopyArray (native_shaderParameters, shaderParameters);
					JNIEnv.DeleteLocalRef (native_shaderParameters);
				}
				global::System.GC.KeepAlive (shaderParameters);
				// Keeps transform reachable until the constructor call no longer uses its handle.
				global::System.GC.KeepAlive (transform);
			}
		}

		/// <summary>
		/// Register on Apply names this connector; the runtime calls it to get the delegate bound
		/// to Java apply for managed subclasses that override Apply.
		/// </summary>
		static Delegate GetApply_JHandler ()
		{
			if (cb_apply_J == null)
				cb_apply_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_Apply_J);
			return cb_apply_J;
		}

		static void n_Apply_J (IntPtr jnienv, IntPtr native__this, long presentationTimeNs)
		{
			// Looks up the managed peer without taking ownership of the caller's reference, then
			// calls Apply virtually so a managed override runs.
			VideoFrameRenderFilter __this = global::Java.Lang.Object.GetObject<VideoFrameRenderFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Apply (presentationTimeNs);
		}

		[Register ("apply", "(J)V", "GetApply_JHandler")]
		public virtual unsafe void Apply (long presentationTimeNs)
		{
			const string __id = "apply.(J)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (presentationTimeNs);
			// presentationTimeNs goes to Java as a long unchanged; the helper dispatches
			// non-virtually for a managed subclass, so an override that calls base reaches Java
			// apply instead of looping back into itself.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Connector named by Register on Init; the delegate is built once and reused.
		/// </summary>
		static Delegate GetInitHandler ()
		{
			if (cb_init == null)
				cb_init = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Init);
			return cb_init;
		}

		static void n_Init (IntPtr jnienv, IntPtr native__this)
		{
			VideoFrameRenderFilter __this = global::Java.Lang.Object.GetObject<VideoFrameRenderFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Init ();
		}

		[Register ("init", "()V", "GetInitHandler")]
		public virtual unsafe void Init ()
		{
			const string __id = "init.()V";
			// Calls Java init with no arguments, dispatched the same way as Apply.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate GetInitInputFrameTexture_IarrayFHandler ()
		{
			if (cb_initInputFrameTexture_IarrayF == null)
				cb_initInputFrameTexture_IarrayF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_InitInputFrameTexture_IarrayF);
			return cb_initInputFrameTexture_IarrayF;
		}

		static void n_InitInputFrameTexture_IarrayF (IntPtr jnienv, IntPtr native__this, int textureHandle, IntPtr native_transformMatrix)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.VideoFrameRenderFilter __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.VideoFrameRenderFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed copy of the Java float array; the override works on this copy, not on the
			// Java array itself.
			float[] transformMatrix = (float[]) JNIEnv.GetArray (native_transformMatrix, JniHandleOwnership.DoNotTransfer, typeof (float));
			__this.InitInputFrameTexture (textureHandle, transformMatrix);
			// Copies the override's writes back so the Java caller sees them; a null array is
			// skipped.
			if (transformMatrix != null)
				JNIEnv.CopyArray (transformMatrix, native_transformMatrix);
		}

		[Register ("initInputFrameTexture", "(I[F)V", "GetInitInputFrameTexture_IarrayFHandler")]
		public virtual unsafe void InitInputFrameTexture (int textureHandle, float[] transformMatrix)
		{
			const string __id = "initInputFrameTexture.(I[F)V";
			// Copies transformMatrix into a new Java float array, passed after textureHandle as
			// the (I[F)V signature requires.
			IntPtr native_transformMatrix = JNIEnv.NewArray (transformMatrix);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (textureHandle);
				__args [1] = new JniArgumentValue (native_transformMatrix);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies the Java array back into transformMatrix so writes by the Java method
				// reach the caller; a null matrix had no Java copy, so nothing is copied or freed.
				if (transformMatrix != null) {
					JNIEnv.CopyArray (native_transformMatrix, transformMatrix);
					JNIEnv.DeleteLocalRef (native_transformMatrix);
				}
				global::System.GC.KeepAlive (transformMatrix);
			}
		}

		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Release);
			return cb_release;
		}

		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			VideoFrameRenderFilter __this = global::Java.Lang.Object.GetObject<VideoFrameRenderFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}

		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			const string __id = "release.()V";
			// Only the Java release method runs; the managed peer is not disposed here.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate GetSetVpMatrix_arrayFIHandler ()
		{
			if (cb_setVpMatrix_arrayFI == null)
				cb_setVpMatrix_arrayFI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_SetVpMatrix_arrayFI);
			return cb_setVpMatrix_arrayFI;
		}

		static void n_SetVpMatrix_arrayFI (IntPtr jnienv, IntPtr native__this, IntPtr native_vpMatrix, int vpMatrixOffset)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.VideoFrameRenderFilter __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.VideoFrameRenderFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed copy of vpMatrix for the override; vpMatrixOffset is passed through
			// unchanged.
			float[] vpMatrix = (float[]) JNIEnv.GetArray (native_vpMatrix, JniHandleOwnership.DoNotTransfer, typeof (float));
			__this.SetVpMatrix (vpMatrix, vpMatrixOffset);
			// Copies writes by the override back to the Java array so the Java caller sees them.
			if (vpMatrix != null)
				JNIEnv.CopyArray (vpMatrix, native_vpMatrix);
		}

		[Register ("setVpMatrix", "([FI)V", "GetSetVpMatrix_arrayFIHandler")]
		public virtual unsafe void SetVpMatrix (float[] vpMatrix, int vpMatrixOffset)
		{
			const string __id = "setVpMatrix.([FI)V";
			// vpMatrix is copied into a new Java array; the signature ([FI)V puts the array first
			// and the offset second.
			IntPtr native_vpMatrix = JNIEnv.NewArray (vpMatrix);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_vpMatrix);
				__args [1] = new JniArgumentValue (vpMatrixOffset);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (vpMatrix != null) {
					// Copies the Java array back into vpMatrix and frees the local reference; a
					// null vpMatrix skips both.
					JNIEnv.CopyArray (native_vpMatrix, vpMatrix);
					JNIEnv.DeleteLocalRef (native_vpMatrix);
				}
				global::System.GC.KeepAlive (vpMatrix);
			}
		}

	}
}
