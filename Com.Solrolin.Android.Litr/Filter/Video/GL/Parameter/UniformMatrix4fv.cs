/*
 * Wraps a Java shader parameter that holds a 4x4 float matrix, along with a name, a count and a
 * transpose flag. It can be built from a float array with an offset or from a FloatBuffer. Apply
 * forwards a GL program id to the Java apply method, and Java can call back into a managed
 * override through n_Apply_I. All calls go through the _members lookup table for this Java class.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Nio;

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter
{
    /// <summary>
    ///     <see cref="ShaderParameter" /> for an OpenGL Matrix 4x4 of floats.
    /// </summary>
    [Register ("com/solrolin/android/litr/filter/video/gl/parameter/UniformMatrix4fv", DoNotGenerateAcw = true)]
    public unsafe class UniformMatrix4fv : ShaderParameter {
		/// <summary>
		/// The new modifier hides the base class's table, so lookups made here resolve against this
		/// Java class and not ShaderParameter.
		/// </summary>
		new static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/UniformMatrix4fv", typeof (UniformMatrix4fv));

		internal new static IntPtr class_ref {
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

		protected UniformMatrix4fv (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		///<summary>Creates an instance of <see cref="UniformMatrix4fv"/>.
		/// **name** The identifier for this shader parameter
		/// 
		/// **transpose**
		/// Whether to transpose the values in matrix or not
		/// 
		/// **matrix**
		/// The shader parameter matrix as a float array</summary>
		[Register (".ctor", "(Ljava/lang/String;IZ[FI)V", "")]
		public UniformMatrix4fv (string name, int count, bool transpose, float[] matrix, int offset) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already bound, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// The name becomes a Java string and the matrix becomes a Java copy of the managed
			// array; both local references are released in the finally block.
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_matrix = JNIEnv.NewArray (matrix);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				__args [2] = new JniArgumentValue (transpose);
				__args [3] = new JniArgumentValue (native_matrix);
				__args [4] = new JniArgumentValue (offset);
				// The signature lists String, int, boolean, float[] and int, which match the five
				// arguments in order: name, count, transpose, matrix and offset.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IZ[FI)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IZ[FI)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				// The Java array is copied back into matrix after construction, so any changes
				// Java made appear in the caller's array. The copy and the release are both
				// skipped when matrix is null.
				if (matrix != null) {
					JNIEnv.CopyArray (native_matrix, matrix);
					JNIEnv.DeleteLocalRef (native_matrix);
				}
				GC.KeepAlive (matrix);
			}
		}
		///<summary>Creates an instance of <see cref="UniformMatrix4fv"/>.
		/// **name** The identifier for this shader parameter
		/// 
		/// **transpose**
		/// Whether to transpose the values in matrix or not
		/// 
		/// **buffer**
		/// The shader parameter matrix as a float buffer</summary>
		[Register (".ctor", "(Ljava/lang/String;IZLjava/nio/FloatBuffer;)V", "")]
		public UniformMatrix4fv (string name, int count, bool transpose, FloatBuffer buffer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				__args [2] = new JniArgumentValue (transpose);
				// The buffer is passed as the same Java object rather than copied, and a null
				// buffer becomes a null reference.
				__args [3] = new JniArgumentValue (buffer == null ? IntPtr.Zero : ((global::Java.Lang.Object) buffer).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IZLjava/nio/FloatBuffer;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IZLjava/nio/FloatBuffer;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				GC.KeepAlive (buffer);
			}
		}

		/// <summary>
		/// Cached once so the same delegate is reused for every Java call into n_Apply_I and stays
		/// referenced while Java may use it.
		/// </summary>
		static Delegate cb_apply_I;
#pragma warning disable 0169
		static Delegate GetApply_IHandler ()
		{
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_Apply_I);
			return cb_apply_I;
		}

		/// <summary>
		/// Called from Java when apply runs on an object backed by managed code. It finds the
		/// managed wrapper without taking over the reference and dispatches to the managed Apply,
		/// so a managed override receives the GL program id.
		/// </summary>
		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.UniformMatrix4fv __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.UniformMatrix4fv> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Apply (glProgram);
		}
#pragma warning restore 0169

		[Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int glProgram)
		{
			const string __id = "apply.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			// Invokes the Java apply with the program id. For a managed subclass, the runtime
			// calls this class's Java implementation directly, which keeps the call from looping
			// back through n_Apply_I.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}
}
