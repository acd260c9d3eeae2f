/*
 * Wraps a Java class whose object is built from a view, a layout manager, a rectangle and an
 * alignment, and whose single method, `layout`, takes one int. The constructor allocates the Java
 * object in two steps and passes each null argument as a zero handle. `Layout` forwards its int to
 * Java. Because `Layout` is virtual with a cached callback delegate, a Java call on an instance of
 * a C# subclass reaches the C# override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace FlowLayout
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutManagerAppender']"
	[global::Android.Runtime.Register ("com/xiaofeng/flowlayoutmanager/LayoutManagerAppender", DoNotGenerateAcw=true)]
	public class LayoutManagerAppender : global::Java.Lang.Object {
		/// <summary>
		/// Shared JNI class reference and method-ID cache for the constructor and `Layout`.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/xiaofeng/flowlayoutmanager/LayoutManagerAppender", typeof (LayoutManagerAppender));

		/// <summary>
		/// Raw JNI class handle, read from the same cached peer type as `JniPeerMembers`.
		/// </summary>
		internal static new IntPtr class_ref {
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
			// The runtime compares an instance's real type with this handle to tell a plain
			// wrapper from a C# subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object without creating one; `transfer` decides whether this
		/// wrapper takes over the reference.
		/// </summary>
		protected LayoutManagerAppender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutManagerAppender']/constructor[@name='LayoutManagerAppender' and count(parameter)=4 and parameter[1][@type='android.view.View'] and parameter[2][@type='androidx.recyclerview.widget.RecyclerView.LayoutManager'] and parameter[3][@type='android.graphics.Rect'] and parameter[4][@type='com.xiaofeng.flowlayoutmanager.Alignment']]"
		[Register (".ctor", "(Landroid/view/View;Landroidx/recyclerview/widget/RecyclerView$LayoutManager;Landroid/graphics/Rect;Lcom/xiaofeng/flowlayoutmanager/Alignment;)V", "")]
		public unsafe LayoutManagerAppender (global::Android.Views.View view, global::AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager layoutManager, global::Android.Graphics.Rect rect, global::FlowLayout.Alignment alignment) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java side built this object and is only
			// activating its C# peer, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Four slots, filled in the order the constructor signature lists them: `View`,
				// `LayoutManager`, `Rect`, `Alignment`.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				__args [1] = new JniArgumentValue ((layoutManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) layoutManager).Handle);
				__args [2] = new JniArgumentValue ((rect == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rect).Handle);
				__args [3] = new JniArgumentValue ((alignment == null) ? IntPtr.Zero : ((global::Java.Lang.Object) alignment).Handle);
				// Allocates the Java object for the runtime type, so a C# subclass gets its own
				// Java type.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;Landroidx/recyclerview/widget/RecyclerView$LayoutManager;Landroid/graphics/Rect;Lcom/xiaofeng/flowlayoutmanager/Alignment;)V", GetType (), __args);
				// Adopts the new local reference as this wrapper's handle before the Java
				// constructor runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same four arguments; callbacks made during
				// construction can already find this peer.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;Landroidx/recyclerview/widget/RecyclerView$LayoutManager;Landroid/graphics/Rect;Lcom/xiaofeng/flowlayoutmanager/Alignment;)V", this, __args);
			} finally {
				// Each of the four arguments is kept alive until both JNI calls have returned.
				global::System.GC.KeepAlive (view);
				global::System.GC.KeepAlive (layoutManager);
				global::System.GC.KeepAlive (rect);
				global::System.GC.KeepAlive (alignment);
			}
		}

		static Delegate cb_layout_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in `Register` on `Layout`; it builds the delegate once and reuses it
		/// afterwards.
		/// </summary>
		static Delegate GetLayout_IHandler ()
		{
			if (cb_layout_I == null)
				cb_layout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Layout_I);
			return cb_layout_I;
		}

		/// <summary>
		/// Java calls this for a subclass instance; it finds the C# wrapper without taking over the
		/// reference and passes `addition` on unchanged.
		/// </summary>
		static void n_Layout_I (IntPtr jnienv, IntPtr native__this, int addition)
		{
			global::FlowLayout.LayoutManagerAppender __this = global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutManagerAppender> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch, so a C# override of `Layout` runs.
			__this.Layout (addition);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutManagerAppender']/method[@name='layout' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("layout", "(I)V", "GetLayout_IHandler")]
		public virtual unsafe void Layout (int addition)
		{
			// A single int slot; the signature `(I)V` means one int parameter and no result.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (addition);
			const string __id = "layout.(I)V";
			// Nothing comes back; only side effects on the Java object remain.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

	}
}
