/*
 * Wraps six Java shader-parameter classes so that managed code can create and use them through
 * JNI. Each class derives from ShaderParameter, and the classes differ mainly in their Java class
 * name and in their constructor signatures. A constructor converts its managed arguments into JNI
 * values, creates the Java object, and binds this managed instance to it as its peer. Apply passes
 * a program handle to the Java method apply(int). The registered connector and the native callback
 * let Java's own calls to apply reach a managed override. All members of a class resolve the Java
 * class through that class's static _members table, which every instance of the class shares.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter
{
	// Metadata.xml XPath class reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform2i']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform2i", DoNotGenerateAcw=true)]
	public class Uniform2i : global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter
	{
		/// <summary>
		/// Hides the base class_ref, so code that names this class gets the JNI handle of the
		/// Uniform2i Java class rather than the handle for ShaderParameter.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Overridden so that inherited members look up methods and fields on this Java class,
		/// through the table that is built once for the type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the interop layer which Java class and which
		/// managed type this binding stands for. The interop layer uses them to tell instances of
		/// this exact type apart from managed subclasses.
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
		/// The runtime uses this constructor to wrap a Java object that already exists. transfer
		/// states whether the wrapper takes over, copies or leaves the incoming reference, and no
		/// Java constructor runs.
		/// </summary>
		protected Uniform2i (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the delegate for the Java-to-managed apply callback. It is created on the first
		/// request and reused for every later one.
		/// </summary>
		static Delegate? cb_apply_I;
		/// <summary>
		/// The Register attribute on Apply names this method as the connector, so the runtime calls
		/// it when a managed subclass overrides Apply, which routes Java's apply(int) into
		/// n_Apply_I. JNINativeWrapper wraps the method so that managed exceptions are caught at
		/// the JNI boundary instead of escaping into native frames.
		/// </summary>
		static Delegate GetApply_IHandler ()
		{
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Apply_I);
			return cb_apply_I;
		}

		/// <summary>
		/// Entry point for Java calls to apply(int). JNI supplies jnienv and native__this, and
		/// glProgram is the Java int argument, passed through unchanged.
		/// </summary>
		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			// Finds or creates the managed peer for the calling Java object. DoNotTransfer leaves
			// the caller's local reference owned by JNI.
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform2i __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform2i> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A virtual call, so if a subclass overrides Apply, that override is what runs.
			__this.Apply (glProgram);
		}

		/// <summary>
		/// Calls the Java apply(int) with glProgram as its only argument. For an instance of
		/// exactly this class the call is virtual. For a managed subclass, the interop layer calls
		/// the Java implementation non-virtually, so base.Apply inside an override reaches Java
		/// instead of looping back through n_Apply_I.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int glProgram)
		{
			// A single argument slot on the stack, which avoids a heap allocation on each call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("apply.(I)V", this, __args);
		}

		/// <summary>
		/// Maps the JNI class name to this managed type. class_ref, JniPeerMembers, both Threshold
		/// properties, the constructor and Apply all resolve through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform2i", typeof (Uniform2i));

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform2i']/constructor[@name='Uniform2i' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;II)V", "")]
		public unsafe Uniform2i (string? name, int value1, int value2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this instance, as when
			// Java created the object and the runtime is building its managed peer. Returning here
			// prevents a second Java object from being created.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			// A JNI local reference to a Java copy of name. The finally block releases it, even
			// when construction throws.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value1);
				__args [2] = new JniArgumentValue (value2);
				// Creation takes three steps. StartCreateInstance allocates the Java object, using
				// the class registered for GetType() so that a managed subclass gets its own Java
				// class. SetHandle binds that object to this instance. FinishCreateInstance then
				// runs the Java constructor with the arguments. Because the binding happens before
				// the constructor runs, any managed override that the Java constructor calls finds
				// this instance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;II)V", GetType (), __args);
				// TransferLocalRef gives the local reference to this object, which replaces it
				// with a longer-lived reference and releases the original.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;II)V", this, __args);
			} finally {
				// Local references use up a limited per-frame table, so this one is deleted as
				// soon as the constructor call is done.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

	}
}

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter
{
	// Metadata.xml XPath class reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform2iv']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform2iv", DoNotGenerateAcw=true)]
	public class Uniform2iv : global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter
	{
		/// <summary>
		/// JNI class handle of Uniform2iv. It hides the base class_ref, just as in Uniform2i.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's own member table, so lookups use the Uniform2iv Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Identifies the bound Java class for the interop layer, in the same way as in Uniform2i.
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
		/// Wraps an existing Java object without running a Java constructor.
		/// </summary>
		protected Uniform2iv (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform2iv']/constructor[@name='Uniform2iv' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int[]']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I[I)V", "")]
		public unsafe Uniform2iv (string? name, int count, int[]? buffer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops when a Java peer is already bound, for example when Java itself constructed
			// the object.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			// NewArray copies the managed ints into a new Java int[], and Java sees only that
			// copy. Example: buffer {1, 2, 3, 4} with count 2 passes a four-element Java array and
			// the value 2. count is passed as given and is not compared with the array length
			// here.
			IntPtr native_buffer = JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				__args [2] = new JniArgumentValue (native_buffer);
				// The same three-step creation as the other constructors. The signature string
				// selects the Java constructor that takes a String, an int and an int[].
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I[I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I[I)V", this, __args);
			} finally {
				// The copy-back and the release happen only for a non-null buffer; for a null
				// buffer this step is skipped.
				if (buffer != null) {
					// Copies the Java array's contents back into buffer, so any change the Java
					// constructor made to the array also shows in the caller's array. With the
					// example above, buffer afterward holds whatever the four Java ints hold.
					JNIEnv.CopyArray (native_buffer, buffer);
					JNIEnv.DeleteLocalRef (native_buffer);
				}

				JNIEnv.DeleteLocalRef (native_name);
				// Keeps buffer reachable until all of the JNI work on its copy has finished.
				GC.KeepAlive (buffer);
			}
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform2iv']/constructor[@name='Uniform2iv' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.nio.IntBuffer']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;ILjava/nio/IntBuffer;)V", "")]
		public unsafe Uniform2iv (string? name, int count, global::Java.Nio.IntBuffer? buffer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a peer already exists, like the array overload.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				// Passes the IntBuffer by its existing Java handle, without copying any data. A
				// null buffer becomes IntPtr.Zero, which JNI reads as a null reference.
				__args [2] = new JniArgumentValue ((buffer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) buffer).Handle);
				// Chooses the Java constructor that takes an IntBuffer rather than an int[]. No
				// copy-back is needed, because Java works on the buffer object itself.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;ILjava/nio/IntBuffer;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;ILjava/nio/IntBuffer;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				// The handle in the argument slot is a raw pointer that the collector cannot see.
				// KeepAlive holds buffer, and with it that handle, until the constructor call has
				// returned.
				GC.KeepAlive (buffer);
			}
		}

		/// <summary>
		/// Lazily built callback delegate, as in Uniform2i.
		/// </summary>
		static Delegate? cb_apply_I;
		static Delegate GetApply_IHandler ()
		{
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Apply_I);
			return cb_apply_I;
		}

		/// <summary>
		/// Bridge that carries Java's apply(int) into a managed override on a subclass of
		/// Uniform2iv.
		/// </summary>
		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform2iv __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform2iv> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Apply (glProgram);
		}

		/// <summary>
		/// Forwards glProgram to the Java apply(int) of this object, with the same virtual or
		/// non-virtual choice as Uniform2i.Apply.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int glProgram)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("apply.(I)V", this, __args);
		}

		/// <summary>
		/// Member table for the Uniform2iv Java class, shared by all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform2iv", typeof (Uniform2iv));
	}
}

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter
{
	// Metadata.xml XPath class reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3f']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3f", DoNotGenerateAcw=true)]
	public class Uniform3f : global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter
	{
		/// <summary>
		/// JNI class handle for Uniform3f, hiding the base class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the Uniform3f table, so that inherited calls bind to this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Identifies the bound Java class and managed type for the interop layer's subclass check.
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
		/// Wraps an existing Java object; no Java constructor is called.
		/// </summary>
		protected Uniform3f (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3f']/constructor[@name='Uniform3f' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;FFF)V", "")]
		public unsafe Uniform3f (string? name, float value1, float value2, float value3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns at once if a Java peer is already attached to this instance.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Four slots hold the name reference and three floats, in the order of the
				// signature (Ljava/lang/String;FFF)V. Example: Uniform3f("x", 0.5f, 1f, 2f) fills
				// the slots with the name reference, 0.5, 1 and 2. Any other order would pass
				// values to the wrong parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value1);
				__args [2] = new JniArgumentValue (value2);
				__args [3] = new JniArgumentValue (value3);
				// The signature string must match a Java constructor exactly, or the lookup fails
				// at run time.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;FFF)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;FFF)V", this, __args);
			} finally {
				// Released even if the Java constructor throws.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Caches the apply callback delegate for Uniform3f after its first creation.
		/// </summary>
		static Delegate? cb_apply_I;
		static Delegate GetApply_IHandler ()
		{
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Apply_I);
			return cb_apply_I;
		}

		/// <summary>
		/// Receives Java's apply(int) on a managed subclass and dispatches it to the managed Apply.
		/// </summary>
		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3f __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3f> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Apply (glProgram);
		}

		/// <summary>
		/// Sends glProgram to the Java apply(int). An override can call base.Apply to reach the
		/// Java implementation.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int glProgram)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("apply.(I)V", this, __args);
		}

		/// <summary>
		/// Table that binds the Uniform3f Java class to this type, used by every member above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3f", typeof (Uniform3f));
	}
}

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter
{
	// Metadata.xml XPath class reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3fv']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3fv", DoNotGenerateAcw=true)]
	public class Uniform3fv : global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter
	{
		/// <summary>
		/// JNI class handle for Uniform3fv, hiding the one on ShaderParameter.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives inherited members the Uniform3fv table instead of the base table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Identifies the bound Java class and managed type for the interop layer.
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
		/// Used only to wrap a Java object that already exists.
		/// </summary>
		protected Uniform3fv (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3fv']/constructor[@name='Uniform3fv' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='float[]']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I[F)V", "")]
		public unsafe Uniform3fv (string? name, int count, float[]? buffer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// No work is done if a Java object is already bound.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			// Copies buffer into a new Java float[]. Example: buffer {0.1f, 0.2f, 0.3f} with count
			// 1 passes a three-element Java array and the value 1 to the constructor.
			IntPtr native_buffer = JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				__args [2] = new JniArgumentValue (native_buffer);
				// Chooses the Java constructor that takes a String, an int and a float[].
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I[F)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I[F)V", this, __args);
			} finally {
				// For a non-null buffer, Java's array is copied back and then released. For a null
				// buffer this step is skipped.
				if (buffer != null) {
					// Copies the Java array back, so that the caller's float[] shows any change
					// made during construction.
					JNIEnv.CopyArray (native_buffer, buffer);
					JNIEnv.DeleteLocalRef (native_buffer);
				}

				JNIEnv.DeleteLocalRef (native_name);
				// Keeps buffer reachable until the copy-back has finished.
				GC.KeepAlive (buffer);
			}
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3fv']/constructor[@name='Uniform3fv' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.nio.FloatBuffer']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;ILjava/nio/FloatBuffer;)V", "")]
		public unsafe Uniform3fv (string? name, int count, global::Java.Nio.FloatBuffer? buffer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the peer already exists.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				// The FloatBuffer's own Java handle is passed, so Java shares the buffer instead
				// of getting a copy. A null buffer becomes a null Java reference.
				__args [2] = new JniArgumentValue ((buffer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) buffer).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;ILjava/nio/FloatBuffer;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;ILjava/nio/FloatBuffer;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				// Protects the buffer's handle from collection until the JNI call has ended.
				GC.KeepAlive (buffer);
			}
		}

		/// <summary>
		/// Delegate cache for the Uniform3fv apply callback.
		/// </summary>
		static Delegate? cb_apply_I;
		static Delegate GetApply_IHandler ()
		{
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Apply_I);
			return cb_apply_I;
		}

		/// <summary>
		/// Java-to-managed path for apply(int) on subclasses of Uniform3fv.
		/// </summary>
		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3fv __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3fv> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Apply (glProgram);
		}

		/// <summary>
		/// Forwards glProgram to the Java apply(int), taking the non-virtual route for managed
		/// subclasses.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int glProgram)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("apply.(I)V", this, __args);
		}

		/// <summary>
		/// Binds the Uniform3fv Java class to this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3fv", typeof (Uniform3fv));
	}
}

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter
{
	// Metadata.xml XPath class reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3i']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3i", DoNotGenerateAcw=true)]
	public class Uniform3i : global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter
	{
		/// <summary>
		/// JNI class handle for Uniform3i.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Supplies the Uniform3i table for lookups made by inherited members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Identifies the bound Java class and managed type for the interop layer.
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
		/// Wraps an existing Java Uniform3i; transfer decides who owns the reference.
		/// </summary>
		protected Uniform3i (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3i']/constructor[@name='Uniform3i' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;III)V", "")]
		public unsafe Uniform3i (string? name, int value1, int value2, int value3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a peer already exists.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// Slot order follows (Ljava/lang/String;III)V: the name reference first, then
				// value1, value2 and value3.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (value1);
				__args [2] = new JniArgumentValue (value2);
				__args [3] = new JniArgumentValue (value3);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;III)V", GetType (), __args);
				// Converts the new object's local reference into this instance's own reference
				// before the Java constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;III)V", this, __args);
			} finally {
				// Released on success and on failure alike.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Apply callback delegate, made on first use and then reused.
		/// </summary>
		static Delegate? cb_apply_I;
		static Delegate GetApply_IHandler ()
		{
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Apply_I);
			return cb_apply_I;
		}

		/// <summary>
		/// Dispatches Java's apply(int) to the managed Apply of a Uniform3i subclass.
		/// </summary>
		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3i __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3i> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Apply (glProgram);
		}

		/// <summary>
		/// Calls the Java apply(int) with glProgram.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int glProgram)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("apply.(I)V", this, __args);
		}

		/// <summary>
		/// Member table for the Uniform3i Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3i", typeof (Uniform3i));
	}
}

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter
{
	// Metadata.xml XPath class reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3iv']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3iv", DoNotGenerateAcw=true)]
	public class Uniform3iv : global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter
	{
		/// <summary>
		/// JNI class handle for Uniform3iv.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the Uniform3iv table for inherited members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Identifies the bound Java class and managed type for the interop layer.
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
		/// Wraps a Java Uniform3iv that already exists.
		/// </summary>
		protected Uniform3iv (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3iv']/constructor[@name='Uniform3iv' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='int[]']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I[I)V", "")]
		public unsafe Uniform3iv (string? name, int count, int[]? buffer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns if the peer is already set.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			// Java receives this copy of the managed ints, not the managed array itself.
			IntPtr native_buffer = JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				__args [2] = new JniArgumentValue (native_buffer);
				// Uses the Java constructor that takes a String, an int and an int[].
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I[I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I[I)V", this, __args);
			} finally {
				// A null buffer skips both the copy-back and the release.
				if (buffer != null) {
					// Copies any change the Java side made to its array back into the caller's
					// array.
					JNIEnv.CopyArray (native_buffer, buffer);
					JNIEnv.DeleteLocalRef (native_buffer);
				}

				JNIEnv.DeleteLocalRef (native_name);
				// Keeps the managed array alive until the copy-back is done.
				GC.KeepAlive (buffer);
			}
		}

		// Metadata.xml XPath constructor reference: path="/lib/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='Uniform3iv']/constructor[@name='Uniform3iv' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.nio.IntBuffer']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;ILjava/nio/IntBuffer;)V", "")]
		public unsafe Uniform3iv (string? name, int count, global::Java.Nio.IntBuffer? buffer) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java peer exists.
			if (((global::Java.Interop.IJavaPeerable) this).Handle != IntPtr.Zero)
				return;

			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (count);
				// Passes the IntBuffer handle as it is, or a null reference when buffer is null.
				__args [2] = new JniArgumentValue ((buffer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) buffer).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;ILjava/nio/IntBuffer;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;ILjava/nio/IntBuffer;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				// Keeps buffer, and therefore its handle, alive across the constructor call.
				GC.KeepAlive (buffer);
			}
		}

		/// <summary>
		/// Cached delegate for the Uniform3iv apply callback.
		/// </summary>
		static Delegate? cb_apply_I;
		static Delegate GetApply_IHandler ()
		{
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Apply_I);
			return cb_apply_I;
		}

		/// <summary>
		/// Bridge from Java's apply(int) to a managed override on a Uniform3iv subclass.
		/// </summary>
		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3iv __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.Uniform3iv> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Apply (glProgram);
		}

		/// <summary>
		/// Calls the Java apply(int) with glProgram, non-virtually when the instance is a managed
		/// subclass.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int glProgram)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("apply.(I)V", this, __args);
		}

		/// <summary>
		/// Member table for the Uniform3iv Java class, shared by all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/Uniform3iv", typeof (Uniform3iv));
	}
}
