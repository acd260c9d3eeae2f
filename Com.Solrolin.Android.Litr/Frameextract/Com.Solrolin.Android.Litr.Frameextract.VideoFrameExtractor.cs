/*
 * Wraps the Java VideoFrameExtractor class. Three constructors build the Java object from a
 * Context, optionally with a Looper passed as listenerLooper, and optionally with an extraction
 * behavior as well. Extract starts a request identified by requestId, with its parameters and a
 * listener. Stop ends one request by that id, and StopAll and Release take no arguments. Every
 * call goes through _members.InstanceMethods as a nonvirtual invocation keyed by "name.signature".
 * In each call, managed arguments are kept alive until the Java call returns. The nested Companion
 * class wraps the Java companion class and exposes only the binding plumbing.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Solrolin.Android.Litr.Frameextract {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']"
	[global::Android.Runtime.Register ("com/solrolin/android/litr/frameextract/VideoFrameExtractor", DoNotGenerateAcw=true)]
	public sealed class VideoFrameExtractor : global::Java.Lang.Object {

		/// <summary>
		/// This peer-member cache is keyed to the Java class name; the constructors and every
		/// method call use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/frameextract/VideoFrameExtractor", typeof (VideoFrameExtractor));

		/// <summary>
		/// The JNI handle of the Java VideoFrameExtractor class, taken from the peer-member cache.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Wraps an existing Java reference with the given ownership, without creating a new Java
		/// object.
		/// </summary>
		internal VideoFrameExtractor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']/constructor[@name='VideoFrameExtractor' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe VideoFrameExtractor (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, a Java object already backs this instance, and creating
			// another is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A null context becomes a null Java reference in the single argument slot.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StartCreateInstance allocates the Java object for this.GetType(). SetHandle then
				// takes ownership of its local reference, and FinishCreateInstance runs the Java
				// constructor with the same arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// KeepAlive keeps the managed context wrapper reachable until the Java constructor
				// has run, so its handle stays valid during the call.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']/constructor[@name='VideoFrameExtractor' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Looper']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/os/Looper;)V", "")]
		public unsafe VideoFrameExtractor (global::Android.Content.Context context, global::Android.OS.Looper listenerLooper) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A null looper is passed as a null Java reference.
				__args [1] = new JniArgumentValue ((listenerLooper == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listenerLooper).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/os/Looper;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/os/Looper;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				// Both wrappers are kept reachable until construction is complete.
				global::System.GC.KeepAlive (listenerLooper);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']/constructor[@name='VideoFrameExtractor' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Looper'] and parameter[3][@type='com.solrolin.android.litr.frameextract.behaviors.FrameExtractBehavior']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/os/Looper;Lcom/solrolin/android/litr/frameextract/behaviors/FrameExtractBehavior;)V", "")]
		public unsafe VideoFrameExtractor (global::Android.Content.Context context, global::Android.OS.Looper listenerLooper, global::Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehavior extractBehavior) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((listenerLooper == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listenerLooper).Handle);
				// The interface is cast to Java.Lang.Object to reach Handle. A non-null behavior
				// whose class does not derive from Java.Lang.Object makes this cast throw
				// InvalidCastException.
				__args [2] = new JniArgumentValue ((extractBehavior == null) ? IntPtr.Zero : ((global::Java.Lang.Object) extractBehavior).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/os/Looper;Lcom/solrolin/android/litr/frameextract/behaviors/FrameExtractBehavior;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/os/Looper;Lcom/solrolin/android/litr/frameextract/behaviors/FrameExtractBehavior;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (listenerLooper);
				global::System.GC.KeepAlive (extractBehavior);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']/method[@name='extract' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.solrolin.android.litr.frameextract.FrameExtractParameters'] and parameter[3][@type='com.solrolin.android.litr.frameextract.FrameExtractListener']]"
		[Register ("extract", "(Ljava/lang/String;Lcom/solrolin/android/litr/frameextract/FrameExtractParameters;Lcom/solrolin/android/litr/frameextract/FrameExtractListener;)V", "")]
		public unsafe void Extract (string requestId, global::Com.Solrolin.Android.Litr.Frameextract.FrameExtractParameters @params, global::Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListener listener)
		{
			// The requestId becomes a Java local string. The finally block deletes it even if the
			// Java call throws.
			IntPtr native_requestId = JNIEnv.NewString (requestId);
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_requestId);
				// A null params or listener is sent to Java as a null reference.
				__args [1] = new JniArgumentValue ((@params == null) ? IntPtr.Zero : @params.Handle);
				// The listener is cast to Java.Lang.Object the same way, so a listener that does
				// not derive from it throws InvalidCastException here.
				__args [2] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("extract.(Ljava/lang/String;Lcom/solrolin/android/litr/frameextract/FrameExtractParameters;Lcom/solrolin/android/litr/frameextract/FrameExtractListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_requestId);
				global::System.GC.KeepAlive (@params);
				// Keeps params and listener reachable until the extract call has returned.
				global::System.GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "")]
		public unsafe void Release ()
		{
			// Calls the Java release method with no arguments, so the argument pointer is null.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("release.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']/method[@name='stop' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("stop", "(Ljava/lang/String;)V", "")]
		public unsafe void Stop (string requestId)
		{
			// The request id is marshalled and freed the same way as in Extract.
			IntPtr native_requestId = JNIEnv.NewString (requestId);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_requestId);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("stop.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_requestId);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor']/method[@name='stopAll' and count(parameter)=0]"
		[Register ("stopAll", "()V", "")]
		public unsafe void StopAll ()
		{
			// Calls the Java stopAll method with no arguments.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("stopAll.()V", this, null);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/class[@name='VideoFrameExtractor.Companion']"
		[global::Android.Runtime.Register ("com/solrolin/android/litr/frameextract/VideoFrameExtractor$Companion", DoNotGenerateAcw=true)]
		public sealed class Companion : global::Java.Lang.Object {

			/// <summary>
			/// This cache is separate from the outer class's cache and is keyed to the
			/// VideoFrameExtractor$Companion Java name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/frameextract/VideoFrameExtractor$Companion", typeof (Companion));

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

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
			/// Only wraps an existing Java reference; the class has no public constructor.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}
	}
}
