/*
 * Wraps a Java list adapter class so managed code can build it, read its count, items, ids, views
 * and filter, and override those members. The constructors create the Java object through JNI and
 * attach its handle to this wrapper. Each member forwards to the matching Java virtual method by
 * its "name.signature" id through the shared static _members table. In the other direction, each
 * static n_ callback lets Java call the managed member, and each Get...Handler creates the
 * delegate for its callback once and caches it in a static field.
 */
namespace Com.Miguelcatalan.Materialsearchview {
	[global::Android.Runtime.Register ("com/miguelcatalan/materialsearchview/SearchAdapter", DoNotGenerateAcw=true)]
	public class SearchAdapter : global::Android.Widget.BaseAdapter, global::Android.Widget.IFilterable {

		/// <summary>
		/// Reads the JNI class reference from _members, so every instance shares one class handle
		/// instead of looking the class up per call.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning _members here makes the inherited Java.Lang.Object machinery look methods up
		/// on this Java class rather than on BaseAdapter's.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold members point at this class's own Java and managed types, so the base
		/// classes treat this class as the bound type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists; transfer says whether this wrapper takes
		/// over ownership of that reference.
		/// </summary>
		protected SearchAdapter (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;[Ljava/lang/String;)V", "")]
		public unsafe SearchAdapter (global::Android.Content.Context? context, string[]? suggestions) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so returning here avoids
			// creating a second one.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Copies the managed strings into a new Java String[] held as a local reference, which
			// the finally block releases.
			var __a = global::Android.Runtime.JNIEnv.NewArray(suggestions);
			try {
				const string __id = "(Landroid/content/Context;[Ljava/lang/String;)V";
				// Argument order must match the signature in __id: the Context first, then the
				// String[].
				var __jnivalues = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null context is passed as a zero handle, which Java receives as null.
				__jnivalues [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__jnivalues [1] = new global::Java.Interop.JniArgumentValue (__a);
				// StartCreateInstance uses the runtime type, so a managed subclass gets its own
				// Java counterpart. The handle is attached with TransferLocalRef, so the wrapper
				// owns that reference, before FinishCreateInstance runs the Java constructor on
				// it.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __jnivalues);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __jnivalues);
			} finally {
				// The Java array's contents are copied back into suggestions before the local
				// reference is deleted, so the managed array matches whatever Java left in it.
				if (suggestions != null) {
					global::Android.Runtime.JNIEnv.CopyArray (__a, suggestions);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__a);
				}
				// KeepAlive holds the managed arguments, and so their Java peers, until the native
				// call is over.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (suggestions);
			}
		}

		/// <summary>
		/// Follows the same create, attach and finish order as the two-argument constructor, with
		/// an icon and an ellipsize flag added.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;[Ljava/lang/String;Landroid/graphics/drawable/Drawable;Z)V", "")]
		public unsafe SearchAdapter (global::Android.Content.Context? context, string[]? suggestions, global::Android.Graphics.Drawables.Drawable? suggestionIcon, bool ellipsize) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			var __a = global::Android.Runtime.JNIEnv.NewArray(suggestions);
			try {
				const string __id = "(Landroid/content/Context;[Ljava/lang/String;Landroid/graphics/drawable/Drawable;Z)V";
				var __jnivalues = stackalloc global::Java.Interop.JniArgumentValue [4];
				__jnivalues [0] = new global::Java.Interop.JniArgumentValue ((context == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__jnivalues [1] = new global::Java.Interop.JniArgumentValue (__a);
				// A null icon is passed as a zero handle, the same way a null context is.
				__jnivalues [2] = new global::Java.Interop.JniArgumentValue ((suggestionIcon == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) suggestionIcon).Handle);
				// The bool is passed as a JNI boolean in the fourth slot, matching the trailing Z
				// in the signature.
				__jnivalues [3] = new global::Java.Interop.JniArgumentValue (ellipsize);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __jnivalues);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __jnivalues);
			} finally {
				if (suggestions != null) {
					global::Android.Runtime.JNIEnv.CopyArray (__a, suggestions);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (__a);
				}
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (suggestions);
				// The icon is kept alive as well, since its handle was handed to Java.
				global::System.GC.KeepAlive (suggestionIcon);
			}
		}

		/// <summary>
		/// Null until the runtime first asks for the getCount callback.
		/// </summary>
		static global::System.Delegate? cb_getCount;
#pragma warning disable 0169
		/// <summary>
		/// Creates the wrapped delegate for n_GetCount on the first call, then returns the cached
		/// one on every later call.
		/// </summary>
		static global::System.Delegate GetGetCountHandler ()
		{
			if (cb_getCount == null)
				cb_getCount = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCount);
			return cb_getCount;
		}

		/// <summary>
		/// Java calls this with its own object pointer. The managed instance is looked up with
		/// DoNotTransfer because Java keeps ownership, and Count is read virtually, so a managed
		/// override answers the call.
		/// </summary>
		static int n_GetCount (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Miguelcatalan.Materialsearchview.SearchAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.Count;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java getCount through the virtual path, so an override on the Java side is
		/// honoured too.
		/// </summary>
		public override unsafe int Count {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miguelcatalan.materialsearchview']/class[@name='SearchAdapter']/method[@name='getCount' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCount", "()I", "GetGetCountHandler")]
			get {
				const string __id = "getCount.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getFilter callback; it stays null until first requested.
		/// </summary>
		static global::System.Delegate? cb_getFilter;
#pragma warning disable 0169
		/// <summary>
		/// Builds the n_GetFilter delegate lazily, the same way GetGetCountHandler does.
		/// </summary>
		static global::System.Delegate GetGetFilterHandler ()
		{
			if (cb_getFilter == null)
				cb_getFilter = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFilter);
			return cb_getFilter;
		}

		/// <summary>
		/// The managed Filter is turned into a new local JNI handle, because Java expects a
		/// reference it can use as the return value.
		/// </summary>
		static nint n_GetFilter (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Miguelcatalan.Materialsearchview.SearchAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Filter);
		}
#pragma warning restore 0169

		/// <summary>
		/// Required by IFilterable; forwards to Java getFilter.
		/// </summary>
		public virtual unsafe global::Android.Widget.Filter Filter {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miguelcatalan.materialsearchview']/class[@name='SearchAdapter']/method[@name='getFilter' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFilter", "()Landroid/widget/Filter;", "GetGetFilterHandler")]
			get {
				const string __id = "getFilter.()Landroid/widget/Filter;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets the wrapper take ownership of the returned local
					// reference; the result is declared non-null.
					return global::Java.Lang.Object.GetObject<global::Android.Widget.Filter> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getItem callback.
		/// </summary>
		static global::System.Delegate? cb_getItem_I;
#pragma warning disable 0169
		static global::System.Delegate GetGetItem_IHandler ()
		{
			if (cb_getItem_I == null)
				cb_getItem_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetItem_I);
			return cb_getItem_I;
		}

		/// <summary>
		/// The position from Java is passed unchanged to GetItem, and the item it returns goes back
		/// as a local handle.
		/// </summary>
		static nint n_GetItem_I (nint jnienv, nint native__this, int position)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Miguelcatalan.Materialsearchview.SearchAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.GetItem (position));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miguelcatalan.materialsearchview']/class[@name='SearchAdapter']/method[@name='getItem' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getItem", "(I)Ljava/lang/Object;", "GetGetItem_IHandler")]
		public override unsafe global::Java.Lang.Object? GetItem (int position)
		{
			// Packs the position as the single int argument and calls Java getItem. A zero
			// returned handle comes back as a null Object, which is why the return type is
			// nullable.
			const string __id = "getItem.(I)Ljava/lang/Object;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (position);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the getItemId callback.
		/// </summary>
		static global::System.Delegate? cb_getItemId_I;
#pragma warning disable 0169
		static global::System.Delegate GetGetItemId_IHandler ()
		{
			if (cb_getItemId_I == null)
				cb_getItemId_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_J) n_GetItemId_I);
			return cb_getItemId_I;
		}

		/// <summary>
		/// The id is a primitive long, so it is returned directly with no handle conversion.
		/// </summary>
		static long n_GetItemId_I (nint jnienv, nint native__this, int position)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Miguelcatalan.Materialsearchview.SearchAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.GetItemId (position);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miguelcatalan.materialsearchview']/class[@name='SearchAdapter']/method[@name='getItemId' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getItemId", "(I)J", "GetGetItemId_IHandler")]
		public override unsafe long GetItemId (int position)
		{
			// Uses the Int64 invoke because the signature returns J, a Java long.
			const string __id = "getItemId.(I)J";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (position);
			var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
			return __rm;
		}

		/// <summary>
		/// Cached delegate for the getView callback.
		/// </summary>
		static global::System.Delegate? cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_;
#pragma warning disable 0169
		static global::System.Delegate GetGetView_ILandroid_view_View_Landroid_view_ViewGroup_Handler ()
		{
			if (cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_ == null)
				cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_L) n_GetView_ILandroid_view_View_Landroid_view_ViewGroup_);
			return cb_getView_ILandroid_view_View_Landroid_view_ViewGroup_;
		}

		/// <summary>
		/// convertView and parent may arrive as zero handles and become null. They are wrapped with
		/// DoNotTransfer because Java still owns those references.
		/// </summary>
		static nint n_GetView_ILandroid_view_View_Landroid_view_ViewGroup_ (nint jnienv, nint native__this, int position, nint native_convertView, nint native_parent)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Miguelcatalan.Materialsearchview.SearchAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var convertView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_convertView, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var parent = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_parent, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The view returned by the managed GetView is converted to a local handle so Java
			// receives a usable reference.
			var __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.GetView (position, convertView, parent));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miguelcatalan.materialsearchview']/class[@name='SearchAdapter']/method[@name='getView' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='android.view.View'] and parameter[3][@type='android.view.ViewGroup']]"
		[global::Android.Runtime.Register ("getView", "(ILandroid/view/View;Landroid/view/ViewGroup;)Landroid/view/View;", "GetGetView_ILandroid_view_View_Landroid_view_ViewGroup_Handler")]
		public override unsafe global::Android.Views.View? GetView (int position, global::Android.Views.View? convertView, global::Android.Views.ViewGroup? parent)
		{
			// Null convertView or parent become zero handles. The three arguments are ordered int,
			// View, ViewGroup to match the signature.
			try {
				const string __id = "getView.(ILandroid/view/View;Landroid/view/ViewGroup;)Landroid/view/View;";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (position);
				__args [1] = new global::Java.Interop.JniArgumentValue ((convertView == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) convertView).Handle);
				__args [2] = new global::Java.Interop.JniArgumentValue ((parent == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) parent).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the view arguments reachable until Java has returned, even if the call
				// throws.
				global::System.GC.KeepAlive (convertView);
				global::System.GC.KeepAlive (parent);
			}
		}

		/// <summary>
		/// The one table that every member above resolves methods through, keyed on the Java class
		/// name and the managed type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/miguelcatalan/materialsearchview/SearchAdapter", typeof (SearchAdapter));
	}
}
