/*
 * Exposes a Java flow-layout helper class to C# through JNI, with every call routed through the
 * one cached `_members` table. Each public member packs its arguments into a `JniArgumentValue`
 * block, turns a managed null into a zero handle, and calls the matching Java constructor or
 * method by its name and signature string. The parameterless int queries and `LayoutStartPoint`
 * are virtual. Each has a static `n_` callback and a lazily built delegate, so a Java call on an
 * object of a C# subclass comes back to the C# override. `HasItemsPerLineLimit` and
 * `ShouldStartNewline` are static and forward straight to Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace FlowLayout
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']"
	[global::Android.Runtime.Register ("com/xiaofeng/flowlayoutmanager/LayoutHelper", DoNotGenerateAcw=true)]
	public class LayoutHelper : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference and caches the method IDs looked up by the
		/// name-and-signature strings below; the constructor and every method of the class go
		/// through this one static instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/xiaofeng/flowlayoutmanager/LayoutHelper", typeof (LayoutHelper));

		/// <summary>
		/// Raw JNI class handle, read from the same cached peer type that `JniPeerMembers` exposes,
		/// so both always refer to one Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning the static table lets the `Java.Lang.Object` base use the same cached
			// class and method IDs as the members of this class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The runtime compares an instance's real type against this class handle and
			// `ThresholdType` to tell a plain wrapper from a C# subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed counterpart of `ThresholdClass`, the C# type registered with the peer
			// members above.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one; `transfer` says whether
		/// this wrapper takes over the given reference, as the `GetObject` calls below rely on.
		/// </summary>
		protected LayoutHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/constructor[@name='LayoutHelper' and count(parameter)=2 and parameter[1][@type='androidx.recyclerview.widget.RecyclerView.LayoutManager'] and parameter[2][@type='androidx.recyclerview.widget.RecyclerView']]"
		[Register (".ctor", "(Landroidx/recyclerview/widget/RecyclerView$LayoutManager;Landroidx/recyclerview/widget/RecyclerView;)V", "")]
		public unsafe LayoutHelper (global::AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager layoutManager, global::AndroidX.RecyclerView.Widget.RecyclerView recyclerView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for example when Java
			// constructed a subclass and the runtime is activating its C# peer; going on would
			// build a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The argument block lives on the stack only until the constructor returns, which
				// covers both synchronous JNI calls that read it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument is sent as a zero handle, which Java receives as null; the cast
				// reaches `Handle` on the bound type.
				__args [0] = new JniArgumentValue ((layoutManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) layoutManager).Handle);
				__args [1] = new JniArgumentValue ((recyclerView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) recyclerView).Handle);
				// Passing `GetType()` lets a C# subclass allocate its own Java type rather than
				// this base class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroidx/recyclerview/widget/RecyclerView$LayoutManager;Landroidx/recyclerview/widget/RecyclerView;)V", GetType (), __args);
				// The new local reference becomes the handle this wrapper owns, before the Java
				// constructor body runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor now that the handle is set, so a callback made during
				// construction can already find this C# peer.
				_members.InstanceMethods.FinishCreateInstance ("(Landroidx/recyclerview/widget/RecyclerView$LayoutManager;Landroidx/recyclerview/widget/RecyclerView;)V", this, __args);
			} finally {
				// Keeps both arguments, and so their handles, from being collected before the JNI
				// calls above have returned.
				global::System.GC.KeepAlive (layoutManager);
				global::System.GC.KeepAlive (recyclerView);
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-C# callback; it stays null until the runtime first asks
		/// for it.
		/// </summary>
		static Delegate cb_bottomVisibleEdge;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the `Register` attribute on `BottomVisibleEdge`. The runtime
		/// calls it when binding native methods for a C# subclass; the delegate is built once and
		/// reused.
		/// </summary>
		static Delegate GetBottomVisibleEdgeHandler ()
		{
			if (cb_bottomVisibleEdge == null)
				cb_bottomVisibleEdge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_BottomVisibleEdge);
			return cb_bottomVisibleEdge;
		}

		/// <summary>
		/// Entry point Java reaches on a subclass instance. It finds the C# wrapper for
		/// `native__this` without taking over the reference, then dispatches virtually so the C#
		/// override runs.
		/// </summary>
		static int n_BottomVisibleEdge (IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.BottomVisibleEdge ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='bottomVisibleEdge' and count(parameter)=0]"
		[Register ("bottomVisibleEdge", "()I", "GetBottomVisibleEdgeHandler")]
		public virtual unsafe int BottomVisibleEdge ()
		{
			const string __id = "bottomVisibleEdge.()I";

			// Sends no arguments (null) and returns the Java int unchanged; the signature `()I`
			// means no parameters and an int result.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='hasItemsPerLineLimit' and count(parameter)=1 and parameter[1][@type='com.xiaofeng.flowlayoutmanager.FlowLayoutOptions']]"
		[Register ("hasItemsPerLineLimit", "(Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;)Z", "")]
		public static unsafe bool HasItemsPerLineLimit (global::FlowLayout.FlowLayoutOptions? layoutOptions)
		{
			// This method is static and its connector in `Register` is empty, so C# cannot
			// override it; the boolean comes straight from the Java static method.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null `layoutOptions` is passed to Java as null.
				__args [0] = new JniArgumentValue ((layoutOptions == null) ? IntPtr.Zero : layoutOptions.Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("hasItemsPerLineLimit.(Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;)Z", __args);
				return __rm;
			} finally {
				// Keeps `layoutOptions` alive until the Java call has finished reading its handle.
				GC.KeepAlive (layoutOptions);
			}
		}

		/// <summary>
		/// Cached callback delegate for `LayoutStartPoint`; it follows the same lazy pattern as the
		/// int queries.
		/// </summary>
		static Delegate cb_layoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_;
#pragma warning disable 0169
		static Delegate GetLayoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_Handler ()
		{
			if (cb_layoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_ == null)
				cb_layoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_LayoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_);
			return cb_layoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_;
		}

		static IntPtr n_LayoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_layoutContext)
		{
			global::FlowLayout.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The context Java passed may be null, and then `p0` is null too.
			global::FlowLayout.LayoutContext? p0 =  global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutContext> (native_layoutContext, JniHandleOwnership.DoNotTransfer);
			// Gives Java a fresh local reference to the `Point` the C# method returned, or a zero
			// handle when it returned null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle ( __this.LayoutStartPoint (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='layoutStartPoint' and count(parameter)=1 and parameter[1][@type='com.xiaofeng.flowlayoutmanager.LayoutContext']]"
		[Register ("layoutStartPoint", "(Lcom/xiaofeng/flowlayoutmanager/LayoutContext;)Landroid/graphics/Point;", "GetLayoutStartPoint_Lcom_xiaofeng_flowlayoutmanager_LayoutContext_Handler")]
		public virtual unsafe global::Android.Graphics.Point? LayoutStartPoint (global::FlowLayout.LayoutContext? layoutContext)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((layoutContext == null) ? IntPtr.Zero : layoutContext.Handle);
				const string __id = "layoutStartPoint.(Lcom/xiaofeng/flowlayoutmanager/LayoutContext;)Landroid/graphics/Point;";

				// Invokes the Java `layoutStartPoint` method, whose signature says it takes one
				// `LayoutContext` and returns an `android.graphics.Point`.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned local reference and takes ownership of it; a null result from
				// Java gives a null `Point`.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps `layoutContext` alive until the Java call has finished reading its handle.
				GC.KeepAlive (layoutContext);
			}
		}

		static Delegate cb_leftVisibleEdge;
#pragma warning disable 0169
		/// <summary>
		/// Connector for `LeftVisibleEdge`; it builds the delegate on first use and then returns
		/// the cached one.
		/// </summary>
		static Delegate GetLeftVisibleEdgeHandler ()
		{
			if (cb_leftVisibleEdge == null)
				cb_leftVisibleEdge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_LeftVisibleEdge);
			return cb_leftVisibleEdge;
		}

		static int n_LeftVisibleEdge (IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch, so a C# subclass's `LeftVisibleEdge` override answers the Java
			// call.
			return __this.LeftVisibleEdge ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='leftVisibleEdge' and count(parameter)=0]"
		[Register ("leftVisibleEdge", "()I", "GetLeftVisibleEdgeHandler")]
		public virtual unsafe int LeftVisibleEdge ()
		{
			const string __id = "leftVisibleEdge.()I";

			// Returns the Java int as is; no arguments are passed.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		static Delegate cb_rightVisibleEdge;
#pragma warning disable 0169
		/// <summary>
		/// Connector for `RightVisibleEdge`, following the same lazy, cached pattern.
		/// </summary>
		static Delegate GetRightVisibleEdgeHandler ()
		{
			if (cb_rightVisibleEdge == null)
				cb_rightVisibleEdge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_RightVisibleEdge);
			return cb_rightVisibleEdge;
		}

		static int n_RightVisibleEdge (IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch, so a C# subclass's `RightVisibleEdge` override answers the Java
			// call.
			return __this.RightVisibleEdge ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='rightVisibleEdge' and count(parameter)=0]"
		[Register ("rightVisibleEdge", "()I", "GetRightVisibleEdgeHandler")]
		public virtual unsafe int RightVisibleEdge ()
		{
			const string __id = "rightVisibleEdge.()I";

			// Returns the Java int as is; no arguments are passed.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='shouldStartNewline' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='com.xiaofeng.flowlayoutmanager.LayoutContext']]"
		[Register ("shouldStartNewline", "(IIIILcom/xiaofeng/flowlayoutmanager/LayoutContext;)Z", "")]
		public static unsafe bool ShouldStartNewline (int x, int childWidth, int leftEdge, int rightEdge, global::FlowLayout.LayoutContext? layoutContext)
		{
			// This method is static with no connector, so it is a direct call into Java and cannot
			// be overridden.
			try {
				// The signature `(IIIILLayoutContext;)Z` means four ints, then one object, then a
				// boolean result, so the five slots must keep this order: `x`, `childWidth`,
				// `leftEdge`, `rightEdge`, `layoutContext`.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (childWidth);
				__args [2] = new JniArgumentValue (leftEdge);
				__args [3] = new JniArgumentValue (rightEdge);
				__args [4] = new JniArgumentValue ((layoutContext == null) ? IntPtr.Zero : layoutContext.Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("shouldStartNewline.(IIIILcom/xiaofeng/flowlayoutmanager/LayoutContext;)Z", __args);
				return __rm;
			} finally {
				// Only the object argument needs keeping alive; the four ints were copied into the
				// block.
				GC.KeepAlive (layoutContext);
			}
		}

		static Delegate cb_topVisibleEdge;
#pragma warning disable 0169
		/// <summary>
		/// Connector for `TopVisibleEdge`, following the same lazy, cached pattern.
		/// </summary>
		static Delegate GetTopVisibleEdgeHandler ()
		{
			if (cb_topVisibleEdge == null)
				cb_topVisibleEdge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_TopVisibleEdge);
			return cb_topVisibleEdge;
		}

		static int n_TopVisibleEdge (IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch, so a C# subclass's `TopVisibleEdge` override answers the Java
			// call.
			return __this.TopVisibleEdge ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='topVisibleEdge' and count(parameter)=0]"
		[Register ("topVisibleEdge", "()I", "GetTopVisibleEdgeHandler")]
		public virtual unsafe int TopVisibleEdge ()
		{
			const string __id = "topVisibleEdge.()I";

			// Returns the Java int as is; no arguments are passed.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		static Delegate cb_visibleAreaWidth;
#pragma warning disable 0169
		/// <summary>
		/// Connector for `VisibleAreaWidth`, following the same lazy, cached pattern.
		/// </summary>
		static Delegate GetVisibleAreaWidthHandler ()
		{
			if (cb_visibleAreaWidth == null)
				cb_visibleAreaWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_VisibleAreaWidth);
			return cb_visibleAreaWidth;
		}

		static int n_VisibleAreaWidth (IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch, so a C# subclass's `VisibleAreaWidth` override answers the Java
			// call.
			return __this.VisibleAreaWidth ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutHelper']/method[@name='visibleAreaWidth' and count(parameter)=0]"
		[Register ("visibleAreaWidth", "()I", "GetVisibleAreaWidthHandler")]
		public virtual unsafe int VisibleAreaWidth ()
		{
			const string __id = "visibleAreaWidth.()I";

			// Returns the Java int as is; no arguments are passed.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

	}
}
