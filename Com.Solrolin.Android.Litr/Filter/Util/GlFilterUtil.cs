/*
 * Exposes a Java utility class for OpenGL work to managed code. Its main member is the static
 * CreateFilterMvpMatrix, which sends a view-projection matrix and a Transform to Java and returns
 * the matrix Java computes as a new managed array.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Filter.Util
{
    /// <summary>
    ///     Contains useful functions and utilities dealing with OpenGL and rotations angles.
    /// </summary>
    [Register ("com/solrolin/android/litr/filter/util/GlFilterUtil", DoNotGenerateAcw = true)]
    public unsafe class GlFilterUtil : Java.Lang.Object{
		/// <summary>
		/// Binds this wrapper to the Java class by its JNI name for every method lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/util/GlFilterUtil", typeof (GlFilterUtil));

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

		protected GlFilterUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public GlFilterUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already bound to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[Register ("createFilterMvpMatrix", "([FLcom/solrolin/android/litr/filter/Transform;)[F", "")]
		public unsafe static float[] CreateFilterMvpMatrix (float[] vpMatrix, Transform transform)
		{
			const string __id = "createFilterMvpMatrix.([FLcom/solrolin/android/litr/filter/Transform;)[F";
			// The managed array is copied into a new Java float array for the duration of the
			// call.
			IntPtr native_vpMatrix = JNIEnv.NewArray (vpMatrix);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_vpMatrix);
				// A null transform is passed to Java as a null reference.
				__args [1] = new JniArgumentValue ((object) transform == null ? IntPtr.Zero : transform.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned Java array is converted into a separate managed array, so later
				// changes to the result do not touch vpMatrix.
				return (float[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (float));
			} finally {
				// Java may write into the array it received, so its contents are copied back into
				// vpMatrix before the local reference is deleted. Both steps run only when a
				// managed array was given.
				if (vpMatrix != null) {
					JNIEnv.CopyArray (native_vpMatrix, vpMatrix);
					JNIEnv.DeleteLocalRef (native_vpMatrix);
				}
				GC.KeepAlive (vpMatrix);
				GC.KeepAlive (transform);
			}
		}
	}
}
