/*
 * Wraps a Java options object that holds an alignment and an items-per-line count, with a public
 * constructor and a static clone. Its two properties read and write the Java instance fields
 * through _members on every access, so nothing is cached in the managed peer and a change made
 * from Java or from C# is seen by the other at once.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace FlowLayout
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutOptions']"
	[global::Android.Runtime.Register("com/xiaofeng/flowlayoutmanager/FlowLayoutOptions", DoNotGenerateAcw = true)]
	public partial class FlowLayoutOptions : global::Java.Lang.Object
	{

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/xiaofeng/flowlayoutmanager/FlowLayoutOptions", typeof(FlowLayoutOptions));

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

		protected FlowLayoutOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{ }

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutOptions']/constructor[@name='FlowLayoutOptions' and count(parameter)=0]"
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe FlowLayoutOptions() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same creation pattern as the other bound constructors: skip when a Java object
			// already backs this peer, otherwise create one for GetType() and attach it before
			// construction finishes.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference __o = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
			SetHandle(__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		[Register("clone", "(Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;)Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;", "")]
		public new static unsafe global::FlowLayout.FlowLayoutOptions Clone(global::FlowLayout.FlowLayoutOptions layoutOptions)
		{
			try
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				// A null argument is passed to Java as a null reference; how clone treats it is up
				// to the Java method.
				__args[0] = new JniArgumentValue((layoutOptions == null) ? IntPtr.Zero : layoutOptions.Handle);
				const string __id = "clone.(Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;)Lcom/xiaofeng/flowlayoutmanager/FlowLayoutOptions;";
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
				return global::Java.Lang.Object.GetObject<global::FlowLayout.FlowLayoutOptions>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Keeps layoutOptions alive until the Java call has returned.
				GC.KeepAlive(layoutOptions);
			}
		}

		/// <summary>
		/// A const, so callers compile the value in and reading it makes no JNI call.
		/// </summary>
		[Register("ITEM_PER_LINE_NO_LIMIT")]
		public const int ItemPerLineNoLimit = 0;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutOptions']/field[@name='alignment']"
		[Register("alignment")]
		public FlowLayout.Alignment Alignment
		{
			get
			{
				const string __id = "alignment.Lcom/xiaofeng/flowlayoutmanager/Alignment;";
				// The field read yields a local reference that the returned peer takes over.
				return global::Java.Lang.Object.GetObject<global::FlowLayout.Alignment>(_members.InstanceFields.GetObjectValue(__id, this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				const string __id = "alignment.Lcom/xiaofeng/flowlayoutmanager/Alignment;";
				// The setter makes its own local reference for the write and deletes it in finally
				// even if SetValue throws; a null value stores null in the field.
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

		// Metadata.xml XPath field reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='FlowLayoutOptions']/field[@name='itemsPerLine']"
		[Register("itemsPerLine")]
		public System.Int32 ItemsPerLine
		{
			get
			{
				const string __id = "itemsPerLine.I";
				// A primitive int field, copied by value in both directions with no reference to
				// manage.
				int __v = _members.InstanceFields.GetInt32Value(__id, this);
				return __v;
			}
			set
			{
				const string __id = "itemsPerLine.I";
				_members.InstanceFields.SetValue(__id, this, value);
			}
		}

	}
}
