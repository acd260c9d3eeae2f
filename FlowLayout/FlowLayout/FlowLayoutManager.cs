/*
 * Binds a Java RecyclerView.LayoutManager subclass so managed code can construct it, call it and
 * subclass it. Each public method packs its arguments into a stack-allocated JNI argument array
 * and invokes the Java method through _members by a "name.signature" key, turning any returned
 * object reference into a managed peer. The opposite path serves Java calls into methods a managed
 * subclass may override: the runtime asks the Get...Handler named in each Register attribute for a
 * cached delegate, and its n_ method finds the managed peer for the Java this and calls the
 * virtual managed method. The configuration methods each return a FlowLayoutManager peer built
 * from the Java result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Java.Interop;

namespace FlowLayout
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']"
	[global::Android.Runtime.Register("com/xiaofeng/flowlayoutmanager/FlowLayoutManager", DoNotGenerateAcw = true)]
	public partial class FlowLayoutManager : RecyclerView.LayoutManager
	{

		/// <summary>
		/// Holds the Java class and caches the method IDs used below, keyed by "name.signature";
		/// ThresholdClass and ThresholdType report that same class and managed type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/xiaofeng/flowlayoutmanager/FlowLayoutManager", typeof(FlowLayoutManager));

		internal static IntPtr class_ref
		{
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// When this instance's managed type differs from ThresholdType, the InvokeVirtual helpers
		/// call the Java implementation non-virtually, so a managed override that calls base does
		/// not loop back into itself through Java dispatch.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Used by the runtime to give an existing Java object a managed peer; transfer tells the
		/// base how to own javaReference.
		/// </summary>
		protected FlowLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{ }

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/constructor[@name='FlowLayoutManager' and count(parameter)=0]"
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe FlowLayoutManager() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer is being made for a Java object that already
			// exists, so creating a second one must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() lets a managed subclass be created as its own Java class rather
			// than as the bound class.
			global::Java.Interop.JniObjectReference __o = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			// The handle is attached before FinishCreateInstance runs the Java constructor, so a
			// constructor that calls overridden methods already finds this peer; TransferLocalRef
			// lets the peer take over the new reference.
			SetHandle(__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/method[@name='canScrollVertically' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register("canScrollVertically", "(I)Z", "GetCanScrollVertically_IHandler")]
		public virtual unsafe bool CanScrollVertically(int direction)
		{
			// The key must match the Java method exactly: (I)Z is one int in and a boolean out.
			const string __id = "canScrollVertically.(I)Z";

			// stackalloc keeps the argument array off the heap; it lives until this method
			// returns, which is after the call completes.
			JniArgumentValue* __args = stackalloc JniArgumentValue[1];
			__args[0] = new JniArgumentValue(direction);
			bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
			return __rm;
		}

		/// <summary>
		/// Created on first request and then reused for every later native registration of this
		/// method.
		/// </summary>
		static Delegate? cb_canScrollVertically_I;

		static Delegate GetCanScrollVertically_IHandler()
		{
			if (cb_canScrollVertically_I == null)
				cb_canScrollVertically_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_Z)n_CanScrollVertically_I);
			return cb_canScrollVertically_I;
		}

		/// <summary>
		/// Entry point for calls from Java: the JNI caller owns native__this, hence DoNotTransfer,
		/// and going through the virtual CanScrollVertically runs a managed override when there is
		/// one.
		/// </summary>
		static bool n_CanScrollVertically_I(IntPtr jnienv, IntPtr native__this, int direction)
		{
			global::FlowLayout.FlowLayoutManager __this = global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.CanScrollVertically(direction);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/method[@name='generateDefaultLayoutParams' and count(parameter)=0]"
		[global::Android.Runtime.Register("generateDefaultLayoutParams", "()Landroidx/recyclerview/widget/RecyclerView$LayoutParams;", "GetGenerateDefaultLayoutParamsHandler")]
		public override unsafe RecyclerView.LayoutParams GenerateDefaultLayoutParams()
		{
			const string __id = "generateDefaultLayoutParams.()Landroidx/recyclerview/widget/RecyclerView$LayoutParams;";

			// No arguments, so null stands in for the argument array.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
			// TransferLocalRef hands the call's local reference to the peer, which releases it;
			// the ! asserts that Java returned non-null params.
			return global::Java.Lang.Object.GetObject<AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_generateDefaultLayoutParams;

		static Delegate GetGenerateDefaultLayoutParamsHandler()
		{
			if (cb_generateDefaultLayoutParams == null)
				cb_generateDefaultLayoutParams = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GenerateDefaultLayoutParams);
			return cb_generateDefaultLayoutParams;
		}

		static IntPtr n_GenerateDefaultLayoutParams(IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.FlowLayoutManager __this = global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a new local reference to the returned params, separate
			// from the one the managed peer holds.
			return JNIEnv.ToLocalJniHandle(__this.GenerateDefaultLayoutParams());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/method[@name='getChildLayoutPosition' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register("getChildLayoutPosition", "(Landroid/view/View;)I", "GetGetChildLayoutPosition_Landroid_view_View_Handler")]
		public virtual unsafe int GetChildLayoutPosition(global::Android.Views.View? child)
		{
			const string __id = "getChildLayoutPosition.(Landroid/view/View;)I";

			try
			{
				var __args = stackalloc JniArgumentValue[1];
				// A null child is passed to Java as a null reference rather than rejected here.
				__args[0] = new JniArgumentValue((child == null) ? IntPtr.Zero : ((global::Java.Lang.Object)child).Handle);
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, __args);
				return __rm;
			}
			finally
			{
				// Keeps child reachable until the Java call is over, so its Java reference cannot
				// be released while Java still uses it.
				GC.KeepAlive(child);
			}
		}

		static Delegate? cb_getChildLayoutPosition_Landroid_view_View_;

		static Delegate GetGetChildLayoutPosition_Landroid_view_View_Handler()
		{
			if (cb_getChildLayoutPosition_Landroid_view_View_ == null)
				cb_getChildLayoutPosition_Landroid_view_View_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_I)n_GetChildLayoutPosition_Landroid_view_View_);
			return cb_getChildLayoutPosition_Landroid_view_View_;
		}

		static int n_GetChildLayoutPosition_Landroid_view_View_(IntPtr jnienv, IntPtr native__this, IntPtr native_child)
		{
			global::FlowLayout.FlowLayoutManager __this = global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The view reference belongs to the caller as well; a null one gives a null child,
			// which GetChildLayoutPosition sends back to Java as null.
			global::Android.Views.View? child = global::Java.Lang.Object.GetObject<global::Android.Views.View>(native_child, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetChildLayoutPosition(child);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/method[@name='maxItemsPerLine' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register("maxItemsPerLine", "(I)Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;", "GetMaxItemsPerLine_IHandler")]
		public virtual unsafe global::FlowLayout.FlowLayoutManager? MaxItemsPerLine(int itemsPerLine)
		{
			const string __id = "maxItemsPerLine.(I)Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;";

			var __args = stackalloc JniArgumentValue[1];
			// itemsPerLine is passed through as is; no range is checked on the managed side.
			__args[0] = new JniArgumentValue(itemsPerLine);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
			// GetObject yields null for a null result, hence the nullable return type.
			return global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_maxItemsPerLine_I;

		static Delegate GetMaxItemsPerLine_IHandler()
		{
			if (cb_maxItemsPerLine_I == null)
				cb_maxItemsPerLine_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_MaxItemsPerLine_I);
			return cb_maxItemsPerLine_I;
		}

		static IntPtr n_MaxItemsPerLine_I(IntPtr jnienv, IntPtr native__this, int itemsPerLine)
		{
			global::FlowLayout.FlowLayoutManager __this = global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The result goes back to Java as a new local reference, or as null when the method
			// returns null.
			return JNIEnv.ToLocalJniHandle(__this.MaxItemsPerLine(itemsPerLine));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/method[@name='removeItemPerLineLimit' and count(parameter)=0]"
		[Register("removeItemPerLineLimit", "()Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;", "GetRemoveItemPerLineLimitHandler")]
		public virtual unsafe global::FlowLayout.FlowLayoutManager? RemoveItemPerLineLimit()
		{
			const string __id = "removeItemPerLineLimit.()Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
			// What comes back is the Java method's return value turned into a peer; it is not
			// assumed to be this same manager.
			return global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_removeItemPerLineLimit;

		static Delegate GetRemoveItemPerLineLimitHandler()
		{
			if (cb_removeItemPerLineLimit == null)
				cb_removeItemPerLineLimit = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_RemoveItemPerLineLimit);
			return cb_removeItemPerLineLimit;
		}

		static IntPtr n_RemoveItemPerLineLimit(IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.FlowLayoutManager __this = global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle(__this.RemoveItemPerLineLimit());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/method[@name='setAlignment' and count(parameter)=1 and parameter[1][@type='com.xiaofeng.flowlayoutmanager.Alignment']]"
		[Register("setAlignment", "(Lcom/xiaofeng/flowlayoutmanager/Alignment;)Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;", "GetSetAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_Handler")]
		public virtual unsafe global::FlowLayout.FlowLayoutManager? SetAlignment(global::FlowLayout.Alignment? alignment)
		{
			const string __id = "setAlignment.(Lcom/xiaofeng/flowlayoutmanager/Alignment;)Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;";

			try
			{
				var __args = stackalloc JniArgumentValue[1];
				// A null alignment reaches Java as a null reference.
				__args[0] = new JniArgumentValue((alignment == null) ? IntPtr.Zero : ((global::Java.Lang.Object)alignment).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Keeps alignment and its Java reference alive until the call has returned.
				GC.KeepAlive(alignment);
			}
		}

		static Delegate? cb_setAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_;

		static Delegate GetSetAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_Handler()
		{
			if (cb_setAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_ == null)
				cb_setAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_SetAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_);
			return cb_setAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_;
		}

		static IntPtr n_SetAlignment_Lcom_xiaofeng_flowlayoutmanager_Alignment_(IntPtr jnienv, IntPtr native__this, IntPtr native_alignment)
		{
			global::FlowLayout.FlowLayoutManager __this = global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Both incoming references belong to the JNI caller, hence DoNotTransfer; a managed
			// override of SetAlignment receives the resolved peer.
			global::FlowLayout.Alignment? alignment = global::Java.Lang.Object.GetObject<global::FlowLayout.Alignment>(native_alignment, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.SetAlignment(alignment));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutManager']/method[@name='singleItemPerLine' and count(parameter)=0]"
		[Register("singleItemPerLine", "()Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;", "GetSingleItemPerLineHandler")]
		public virtual unsafe global::FlowLayout.FlowLayoutManager? SingleItemPerLine()
		{
			const string __id = "singleItemPerLine.()Lcom/xiaofeng/flowlayoutmanager/FlowLayoutManager;";

			// Same shape as RemoveItemPerLineLimit: no arguments, and the returned reference is
			// taken over by the peer.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
			return global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_singleItemPerLine;

		static Delegate GetSingleItemPerLineHandler()
		{
			if (cb_singleItemPerLine == null)
				cb_singleItemPerLine = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_SingleItemPerLine);
			return cb_singleItemPerLine;
		}

		static IntPtr n_SingleItemPerLine(IntPtr jnienv, IntPtr native__this)
		{
			global::FlowLayout.FlowLayoutManager __this = global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutManager>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle(__this.SingleItemPerLine());
		}

	}
}
