/*
 * Gives managed code an abstract handle on a Java shader parameter object. The object carries a
 * name and a numeric type, where TypeUniform is 0 and TypeAttribute is 1. Name and Type read and
 * write those Java fields directly on every access, so the managed object holds no copy of either.
 * Calls run both ways: GetLocation, and Apply through ShaderParameterInvoker, call the Java
 * methods, while the static n_ methods let Java reach the overrides of a managed subclass. The
 * Get...Handler methods supply those entry points and cache the delegates in the static cb_
 * fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='ShaderParameter']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter", DoNotGenerateAcw=true)]
	public abstract class ShaderParameter : global::Java.Lang.Object {
		#pragma warning disable 0649
		/// <summary>
		/// Cached callback delegates, null until their Get...Handler method first runs, then reused
		/// for every later request.
		/// </summary>
		static Delegate cb_apply_I;
		static Delegate cb_getLocation_I;
		#pragma warning restore 0649

		/// <summary>
		/// Member table for the Java class; the fields, the constructor and GetLocation resolve
		/// their JNI ids through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter", typeof (ShaderParameter));
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Wraps an existing Java object, as when the runtime surfaces one through
		/// ShaderParameterInvoker.
		/// </summary>
		protected ShaderParameter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='ShaderParameter']/field[@name='TYPE_UNIFORM']"
		[Register ("TYPE_UNIFORM")]
		public const int TypeUniform = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='ShaderParameter']/field[@name='TYPE_ATTRIBUTE']"
		[Register ("TYPE_ATTRIBUTE")]
		public const int TypeAttribute = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='ShaderParameter']/field[@name='name']"
		[Register ("name")]
		public string Name {
			get {
				// GetObjectValue returns a fresh local reference to the Java string;
				// TransferLocalRef lets GetString convert it and release that reference.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("name.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Makes a temporary Java string; the Java field keeps its own reference once set,
				// so the local one is deleted in finally even if SetValue throws.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("name.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='ShaderParameter']/field[@name='type']"
		[Register ("type")]
		public int Type {
			get {
				// The member id is the field name and its JNI type joined by a dot; "I" is a Java
				// int, so the value crosses unchanged.
				const string __id = "type.I";
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "type.I";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='ShaderParameter']/constructor[@name='ShaderParameter' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(ILjava/lang/String;)V", "")]
		protected unsafe ShaderParameter ([global::Android.Runtime.IntDefAttribute (Type="Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter", Fields=new string[]{"TypeUniform", "TypeAttribute"})] int type, string name) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Nonzero when a Java object already backs this instance, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;
			// The Java copy of name is needed only for the constructor call and is deleted in
			// finally.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// type is passed unchanged; the IntDef attribute lists TypeUniform (0) and
				// TypeAttribute (1) as its values.
				__args [0] = new JniArgumentValue (type);
				__args [1] = new JniArgumentValue (native_name);
				// GetType() rather than ShaderParameter, so each concrete managed subclass gets a
				// Java object of its own registered class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;)V", GetType (), __args);
				// The peer takes over the new local reference as its handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes construction with the same signature and argument block used to start
				// it.
				_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate GetApply_IHandler ()
		{
			// Built on first request only; later requests return the same delegate.
			if (cb_apply_I == null)
				cb_apply_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Apply_I);
			return cb_apply_I;
		}

		static void n_Apply_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Finds the managed peer for the Java object without taking ownership of native__this,
			// which still belongs to the Java caller.
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Virtual call, so the managed subclass's override of Apply runs.
			__this.Apply (p0);
		}

		static Delegate GetGetLocation_IHandler ()
		{
			if (cb_getLocation_I == null)
				cb_getLocation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_GetLocation_I);
			return cb_getLocation_I;
		}

		static int n_GetLocation_I (IntPtr jnienv, IntPtr native__this, int glProgram)
		{
			// Same lookup as n_Apply_I; the override's int result is returned to Java unchanged.
			global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Filter.Video.GL.Parameter.ShaderParameter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetLocation (glProgram);
		}

		/// <summary>
		/// Register names GetGetLocation_IHandler as the connector the runtime uses to route Java
		/// getLocation calls to a managed override.
		/// </summary>
		[Register ("getLocation", "(I)I", "GetGetLocation_IHandler")]
		protected virtual unsafe int GetLocation (int glProgram)
		{
			const string __id = "getLocation.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (glProgram);
			// Calls Java getLocation with glProgram and returns its int. The helper dispatches
			// non-virtually when this is a managed subclass, so an override that calls base
			// reaches the Java method instead of itself.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			return __rm;
		}

		/// <summary>
		/// Abstract here; a Java object with no managed subclass is wrapped by
		/// ShaderParameterInvoker, whose Apply forwards to Java.
		/// </summary>
		[Register ("apply", "(I)V", "GetApply_IHandler")]
		public abstract void Apply (int p0);
	}

	/// <summary>
	/// Registered under the same Java class name as ShaderParameter; this concrete type lets the
	/// runtime wrap Java ShaderParameter objects even though ShaderParameter cannot be
	/// instantiated.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter", DoNotGenerateAcw=true)]
	internal class ShaderParameterInvoker : ShaderParameter {

		public ShaderParameterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Separate member table keyed to ShaderParameterInvoker, which both JniPeerMembers and
		/// ThresholdType report.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/parameter/ShaderParameter", typeof (ShaderParameterInvoker));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl.parameter']/class[@name='ShaderParameter']/method[@name='apply' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("apply", "(I)V", "GetApply_IHandler")]
		public override unsafe void Apply (int p0)
		{
			const string __id = "apply.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// InvokeAbstractVoidMethod dispatches virtually, so the Java object's own apply
			// implementation receives p0.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}
	}

}
