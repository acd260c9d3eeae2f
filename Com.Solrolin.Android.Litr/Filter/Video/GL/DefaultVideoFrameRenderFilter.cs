/*
 * Makes a Java render filter class usable from managed code as a subclass of
 * VideoFrameRenderFilter, and adds two public constructors: one with no arguments and one that
 * takes a Transform. Each constructor first checks whether a Java object already backs the
 * instance. If not, it builds one in three steps: create the Java object for the runtime type,
 * adopt its reference as this instance's handle, then complete it with the matching Java
 * constructor. All rendering calls are inherited from VideoFrameRenderFilter.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Filter.Video.GL {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl']/class[@name='DefaultVideoFrameRenderFilter']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/video/gl/DefaultVideoFrameRenderFilter", DoNotGenerateAcw=true)]
	public class DefaultVideoFrameRenderFilter : global::Com.Solrolin.Android.Litr.Filter.Video.GL.VideoFrameRenderFilter {
		/// <summary>
		/// Handle of the Java class object, read from _members; it hides the base class's
		/// class_ref.
		/// </summary>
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

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's own Java class and managed type;
		/// the inherited call helpers compare them with the instance's real type when choosing how
		/// to dispatch.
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
		/// Wraps an existing Java object; transfer says whether this peer takes ownership of
		/// javaReference or only borrows it.
		/// </summary>
		protected DefaultVideoFrameRenderFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Maps the Java class name to this managed type; both constructors resolve their JNI
		/// signatures through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/filter/video/gl/DefaultVideoFrameRenderFilter", typeof (DefaultVideoFrameRenderFilter));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl']/class[@name='DefaultVideoFrameRenderFilter']/constructor[@name='DefaultVideoFrameRenderFilter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe DefaultVideoFrameRenderFilter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object already exists for this instance, as when Java
			// code created it first; creating another would leave two Java objects for one peer.
			if (Handle != IntPtr.Zero)
				return;
			// Passing GetType() makes a managed subclass get a Java object of its own registered
			// class rather than this one.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the new local reference to this peer, which keeps it as its
			// handle.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction with the same signature that started it; the two calls must
			// name the same constructor.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.filter.video.gl']/class[@name='DefaultVideoFrameRenderFilter']/constructor[@name='DefaultVideoFrameRenderFilter' and count(parameter)=1 and parameter[1][@type='com.solrolin.android.litr.filter.Transform']]"
		[Register (".ctor", "(Lcom/solrolin/android/litr/filter/Transform;)V", "")]
		public unsafe DefaultVideoFrameRenderFilter (global::Com.Solrolin.Android.Litr.Filter.Transform transform) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null transform reaches Java as a null reference; otherwise its handle is
				// passed, so the cast requires transform to be a Java.Lang.Object.
				__args [0] = new JniArgumentValue ((transform == null) ? IntPtr.Zero : ((global::Java.Lang.Object) transform).Handle);
				global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Lcom/solrolin/android/litr/filter/Transform;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/solrolin/android/litr/filter/Transform;)V", this, __args);
			} finally {
				// Keeps the managed transform reachable until the Java constructor has returned or
				// thrown, so its handle stays valid for the whole call.
				global::System.GC.KeepAlive (transform);
			}
		}

	}
}
