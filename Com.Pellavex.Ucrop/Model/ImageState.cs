/*
 * Lets managed code create and read a Java object that holds a crop rectangle, an image rectangle,
 * a scale and an angle. The constructor builds the Java instance through JNI, and each property
 * calls the matching Java getter. The static n_ methods are the way back in: Java reaches them
 * through delegates that are cached on first use, and each one reads the managed property, so
 * overrides in subclasses answer Java callers. Every lookup and call goes through the shared
 * _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

using Android.Graphics;

namespace Com.Pellavex.Ucrop.Model {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ImageState']"
	[global::Android.Runtime.Register ("com/pellavex/ucrop/model/ImageState", DoNotGenerateAcw=true)]
	public partial class ImageState : global::Java.Lang.Object {
		/// <summary>
		/// Gives the same JNI class handle that ThresholdClass returns, taken from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference.
		/// </summary>
		protected ImageState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ImageState']/constructor[@name='ImageState' and count(parameter)=4 and parameter[1][@type='android.graphics.RectF'] and parameter[2][@type='android.graphics.RectF'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[Register (".ctor", "(Landroid/graphics/RectF;Landroid/graphics/RectF;FF)V", "")]
		public unsafe ImageState (global::Android.Graphics.RectF? cropRect, global::Android.Graphics.RectF? currentImageRect, float currentScale, float currentAngle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer is already bound to a Java object, so no second
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Four stack slots in signature order: two RectF references, then the two floats.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null rectangle is passed to Java as a null reference (IntPtr.Zero), not
				// rejected.
				__args [0] = new JniArgumentValue ((cropRect == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cropRect).Handle);
				__args [1] = new JniArgumentValue ((currentImageRect == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currentImageRect).Handle);
				__args [2] = new JniArgumentValue (currentScale);
				__args [3] = new JniArgumentValue (currentAngle);
				// Passes this object's runtime type, which may be a subclass, so the Java instance
				// can match it.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/graphics/RectF;Landroid/graphics/RectF;FF)V", ((object) this).GetType (), __args);
				// The handle has to be set before FinishCreateInstance runs the Java constructor
				// on this bound object; TransferLocalRef hands the local reference to this
				// wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/graphics/RectF;Landroid/graphics/RectF;FF)V", this, __args);
			} finally {
				// Keeps both rectangle wrappers reachable until the JNI call has finished, so
				// their handles stay valid while Java uses them.
				GC.KeepAlive (cropRect);
				GC.KeepAlive (currentImageRect);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Cache for the Java-to-managed delegate behind getCropRect; it stays null until
		/// GetGetCropRectHandler is first called.
		/// </summary>
		static Delegate cb_getCropRect;
#pragma warning restore 0169

		/// <summary>
		/// Named in the Register attribute on CropRect; builds the delegate on the first call and
		/// returns the same one afterwards.
		/// </summary>
		static Delegate GetGetCropRectHandler ()
		{
			if (cb_getCropRect == null)
				cb_getCropRect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCropRect);
			return cb_getCropRect;
		}

		/// <summary>
		/// Looks up the managed peer for native__this without taking ownership, reads CropRect
		/// virtually and returns the result as a new local JNI reference.
		/// </summary>
		static IntPtr n_GetCropRect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pellavex.Ucrop.Model.ImageState __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ImageState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CropRect);
		}

		public unsafe virtual global::Android.Graphics.RectF? CropRect {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ImageState']/method[@name='getCropRect' and count(parameter)=0]"
			[Register ("getCropRect", "()Landroid/graphics/RectF;", "GetGetCropRectHandler")]
			get {
				const string __id = "getCropRect.()Landroid/graphics/RectF;";
				// Calls getCropRect virtually on the Java object and wraps the returned local
				// reference, which the wrapper then owns.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

#pragma warning disable 0169
		static Delegate cb_getCurrentAngle;
#pragma warning restore 0169

		/// <summary>
		/// Built once and then reused, like the other handler getters; the marshal type matches a
		/// float return.
		/// </summary>
		static Delegate GetGetCurrentAngleHandler ()
		{
			if (cb_getCurrentAngle == null)
				cb_getCurrentAngle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetCurrentAngle);
			return cb_getCurrentAngle;
		}

		/// <summary>
		/// A float needs no handle conversion, so the value is returned to Java as it is.
		/// </summary>
		static float n_GetCurrentAngle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pellavex.Ucrop.Model.ImageState __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ImageState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CurrentAngle;
		}

		public unsafe virtual float CurrentAngle {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ImageState']/method[@name='getCurrentAngle' and count(parameter)=0]"
			[Register ("getCurrentAngle", "()F", "GetGetCurrentAngleHandler")]
			get {
				const string __id = "getCurrentAngle.()F";
				// InvokeVirtualSingleMethod maps the Java float result straight to a C# float.
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
		}

#pragma warning disable 0169
		static Delegate cb_getCurrentImageRect;
#pragma warning restore 0169

		static Delegate GetGetCurrentImageRectHandler ()
		{
			if (cb_getCurrentImageRect == null)
				cb_getCurrentImageRect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurrentImageRect);
			return cb_getCurrentImageRect;
		}

		/// <summary>
		/// Same path as n_GetCropRect, but it reads CurrentImageRect.
		/// </summary>
		static IntPtr n_GetCurrentImageRect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pellavex.Ucrop.Model.ImageState __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ImageState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CurrentImageRect);
		}

		public unsafe virtual global::Android.Graphics.RectF? CurrentImageRect {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ImageState']/method[@name='getCurrentImageRect' and count(parameter)=0]"
			[Register ("getCurrentImageRect", "()Landroid/graphics/RectF;", "GetGetCurrentImageRectHandler")]
			get {
				const string __id = "getCurrentImageRect.()Landroid/graphics/RectF;";
				// Same path as CropRect: a virtual Java call whose local reference is handed to
				// the new wrapper.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.RectF> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

#pragma warning disable 0169
		static Delegate cb_getCurrentScale;
#pragma warning restore 0169

		static Delegate GetGetCurrentScaleHandler ()
		{
			if (cb_getCurrentScale == null)
				cb_getCurrentScale = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetCurrentScale);
			return cb_getCurrentScale;
		}

		/// <summary>
		/// Returns CurrentScale to Java unchanged, as n_GetCurrentAngle does for the angle.
		/// </summary>
		static float n_GetCurrentScale (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pellavex.Ucrop.Model.ImageState __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ImageState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CurrentScale;
		}

		public unsafe virtual float CurrentScale {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ImageState']/method[@name='getCurrentScale' and count(parameter)=0]"
			[Register ("getCurrentScale", "()F", "GetGetCurrentScaleHandler")]
			get {
				const string __id = "getCurrentScale.()F";
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Ties this type to its Java class name; it is created once per type and used by every
		/// constructor, property and handle lookup above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pellavex/ucrop/model/ImageState", typeof (ImageState));
	}
}
