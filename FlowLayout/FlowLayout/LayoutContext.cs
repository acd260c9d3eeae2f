/*
 * Wraps a Java object that pairs a FlowLayoutOptions reference with a current line item count, and
 * offers two static factories, one copying a context and one building it from options. Both
 * properties go to the Java fields on each access. Since LayoutOptions returns a peer for the very
 * Java object the field points to, setting properties on that result changes what the context
 * holds, while assigning LayoutOptions points the field at another object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace FlowLayout
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutContext']"
	[global::Android.Runtime.Register("com/xiaofeng/flowlayoutmanager/LayoutContext", DoNotGenerateAcw = true)]
	public partial class LayoutContext : global::Java.Lang.Object
	{

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/xiaofeng/flowlayoutmanager/LayoutContext", typeof(LayoutContext));

		internal static IntPtr class_ref
		{
			get => _members.JniPeerType.PeerReference.Handle;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers
		{
			get => _members;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		protected LayoutContext(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{ }

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutContext']/constructor[@name='LayoutContext' and count(parameter)=0]"
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe LayoutContext() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the runtime already supplied a Java object; otherwise the new
			// Java instance is attached to this peer before its constructor finishes.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference __o = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			SetHandle(__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		[Register("clone", "(Lcom/xiaofeng/flowlayoutmanager/LayoutContext;)Lcom/xiaofeng/flowlayoutmanager/LayoutContext;", "")]
		public new static unsafe global::FlowLayout.LayoutContext Clone(global::FlowLayout.LayoutContext layoutContext)
		{
			try
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				// Null is passed as a null Java reference and not checked here.
				__args[0] = new JniArgumentValue((layoutContext == null) ? IntPtr.Zero : layoutContext.Handle);
				const string __id = "clone.(Lcom/xiaofeng/flowlayoutmanager/LayoutContext;)Lcom/xiaofeng/flowlayoutmanager/LayoutContext;";
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
				return global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutContext>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				GC.KeepAlive(layoutContext);
			}
		}

		[Register("fromLayoutOptions", "(Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;)Lcom/xiaofeng/flowlayoutmanager/LayoutContext;", "")]
		public static unsafe global::FlowLayout.LayoutContext FromLayoutOptions(global::FlowLayout.FlowLayoutOptions layoutOptions)
		{
			try
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				__args[0] = new JniArgumentValue((layoutOptions == null) ? IntPtr.Zero : layoutOptions.Handle);
				const string __id = "fromLayoutOptions.(Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;)Lcom/xiaofeng/flowlayoutmanager/LayoutContext;";
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
				return global::Java.Lang.Object.GetObject<global::FlowLayout.LayoutContext>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				GC.KeepAlive(layoutOptions);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutContext']/field[@name='currentLineItemCount']"
		[Register("currentLineItemCount")]
		public System.Int32 CurrentLineItemCount
		{
			get
			{
				const string __id = "currentLineItemCount.I";
				// Read from Java on every access, so a copy held by a caller goes stale once the
				// field changes.
				int __v = _members.InstanceFields.GetInt32Value(__id, this);
				return __v;
			}
			set
			{
				const string __id = "currentLineItemCount.I";
				// The value is stored as given; no lower or upper bound is applied here.
				_members.InstanceFields.SetValue(__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='LayoutContext']/field[@name='layoutOptions']"
		[Register("layoutOptions")]
		public FlowLayout.FlowLayoutOptions LayoutOptions
		{
			get
			{
				const string __id = "layoutOptions.Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;";
				// Returns a peer for the Java object the field refers to, taking over the local
				// reference from the field read.
				return global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutOptions>(_members.InstanceFields.GetObjectValue(__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				const string __id = "layoutOptions.Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;";
				// A local reference is made for the write and deleted in finally even if SetValue
				// throws; assigning null clears the field.
				IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
				try
				{
					_members.InstanceFields.SetValue(__id, this, new global::Java.Interop.JniObjectReference(native_value));
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

	}
}
