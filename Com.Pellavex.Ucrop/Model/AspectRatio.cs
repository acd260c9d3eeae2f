/*
 * Exposes the Java AspectRatio class to C# as a title string and two floats, plus the Parcelable
 * members describeContents, writeToParcel and the static CREATOR field. Calls from C# go through
 * the static _members table, which finds each Java method by an id of the form name.signature and
 * invokes it on the Java object behind Handle. Calls the other way go through the n_ methods: when
 * Java calls a method that a managed subclass overrides, the runtime uses the handler named in the
 * Register attribute to get a delegate, and that delegate routes the call to the C# override. The
 * constructors create the Java object first and then bind it to this peer before any getter can be
 * used.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pellavex.Ucrop.Model
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']"
    [global::Android.Runtime.Register("com/pellavex/ucrop/model/AspectRatio", DoNotGenerateAcw = true)]
    public partial class AspectRatio : global::Java.Lang.Object, global::Android.OS.IParcelable
    {

        /// <summary>
        /// Peer for the Java class com/pellavex/ucrop/model/AspectRatio. Every member forwards to
        /// the Java object, which holds all state, and IParcelable lets instances travel in an
        /// Android Parcel. This is the handle of the Java class itself, shared by every instance,
        /// not of any one object.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returns the static member table shared by every instance, so the base Java.Lang.Object
        /// helpers resolve method and field IDs against com/pellavex/ucrop/model/AspectRatio and
        /// not against a subclass.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Together with ThresholdType, marks this bound class as the boundary. The runtime
        /// compares an instance's type against it to choose between calling the Java method
        /// directly and dispatching virtually to a managed subclass's override.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type registered in _members, which is AspectRatio itself, whatever subclass
        /// the instance belongs to.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists when it crosses into C#.
        /// transfer tells the base class whether to take over javaReference or leave the caller's
        /// reference alone.
        /// </summary>
        protected AspectRatio(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']/constructor[@name='AspectRatio' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
        [Register(".ctor", "(Landroid/os/Parcel;)V", "")]
        protected unsafe AspectRatio(global::Android.OS.Parcel @in) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already set when the Java side constructed an instance of a managed
            // subclass and the runtime activated this peer for it. Returning here keeps a second
            // Java object from being created.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // One JNI argument slot on the stack, matching the single Parcel parameter in the
                // signature (Landroid/os/Parcel;)V.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null parcel is passed as a zero handle, so the Java constructor receives null
                // rather than C# throwing here.
                __args[0] = new JniArgumentValue((@in == null) ? IntPtr.Zero : ((global::Java.Lang.Object)@in).Handle);
                // Creates the Java object for this.GetType(), which may be a managed subclass,
                // using the constructor chosen by the JNI signature string.
                var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/os/Parcel;)V", this.GetType(), __args);
                // Binds the new Java object to this peer, taking over the local reference, before
                // FinishCreateInstance runs. Any callback into C# during construction can then
                // find this instance.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes construction with the same signature and arguments as
                // StartCreateInstance. The two must match, or the runtime would look up a
                // different constructor.
                _members.InstanceMethods.FinishCreateInstance("(Landroid/os/Parcel;)V", this, __args);
            }
            finally
            {
                // Keeps the managed Parcel wrapper reachable until the JNI call returns, so its
                // Java reference cannot be released while Java is still using it.
                global::System.GC.KeepAlive(@in);
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']/constructor[@name='AspectRatio' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
        [Register(".ctor", "(Ljava/lang/String;FF)V", "")]
        public unsafe AspectRatio(string aspectRatioTitle, float aspectRatioX, float aspectRatioY) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // Converts the C# title into a Java string local reference. It is created outside the
            // try so that the finally block has a value to free.
            IntPtr native_aspectRatioTitle = global::Android.Runtime.JNIEnv.NewString(aspectRatioTitle);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(native_aspectRatioTitle);
                // The floats are passed unchanged as JNI floats, matching the FF in
                // (Ljava/lang/String;FF)V; for example, new AspectRatio("Square", 1f, 1f) fills
                // slots 1 and 2 with 1.0.
                __args[1] = new JniArgumentValue(aspectRatioX);
                __args[2] = new JniArgumentValue(aspectRatioY);
                var __r = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;FF)V", this.GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;FF)V", this, __args);
            }
            finally
            {
                // Frees the temporary Java string once the constructor has run. JNI local
                // references stay alive until they are deleted or the native frame returns, and
                // the number of them is limited.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_aspectRatioTitle);
            }
        }

        /// <summary>
        /// Caches the delegate built by GetGetAspectRatioTitleHandler, so every native registration
        /// of getAspectRatioTitle shares one wrapper.
        /// </summary>
        static Delegate cb_getAspectRatioTitle;
#pragma warning disable 0169
        /// <summary>
        /// Found by name through the third argument of the Register attribute on the
        /// AspectRatioTitle getter. It builds the delegate on first use, and
        /// JNINativeWrapper.CreateDelegate wraps n_GetAspectRatioTitle so that C# exceptions are
        /// converted for Java.
        /// </summary>
        static Delegate GetGetAspectRatioTitleHandler()
        {
            if (cb_getAspectRatioTitle == null)
                cb_getAspectRatioTitle = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetAspectRatioTitle);
            return cb_getAspectRatioTitle;
        }

        /// <summary>
        /// Entry point when Java calls getAspectRatioTitle on an object whose peer is a managed
        /// subclass. DoNotTransfer looks up the existing peer without taking over native__this,
        /// which Java still owns.
        /// </summary>
        static IntPtr n_GetAspectRatioTitle(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.AspectRatio __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.AspectRatio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Reads through the virtual property, so a subclass override supplies the value. The
            // result goes back as a new Java string local reference, which the caller receives.
            return JNIEnv.NewString (__this.AspectRatioTitle);
        }

#pragma warning restore 0169

        static Delegate cb_getAspectRatioX;
#pragma warning disable 0169
        static Delegate GetGetAspectRatioXHandler()
        {
            if (cb_getAspectRatioX == null)
                cb_getAspectRatioX = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float>)n_GetAspectRatioX);
            return cb_getAspectRatioX;
        }

        /// <summary>
        /// Same routing as n_GetAspectRatioTitle, but the float returns directly, with no reference
        /// to create or free.
        /// </summary>
        static float n_GetAspectRatioX(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.AspectRatio __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.AspectRatio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AspectRatioX;
        }

#pragma warning restore 0169

        static Delegate cb_getAspectRatioY;
#pragma warning disable 0169
        static Delegate GetGetAspectRatioYHandler()
        {
            if (cb_getAspectRatioY == null)
                cb_getAspectRatioY = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, float>)n_GetAspectRatioY);
            return cb_getAspectRatioY;
        }

        /// <summary>
        /// Mirror of n_GetAspectRatioX for the Y component.
        /// </summary>
        static float n_GetAspectRatioY(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.AspectRatio __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.AspectRatio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AspectRatioY;
        }

#pragma warning restore 0169

        static Delegate cb_describeContents;
#pragma warning disable 0169
        static Delegate GetDescribeContentsHandler()
        {
            if (cb_describeContents == null)
                cb_describeContents = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_DescribeContents);
            return cb_describeContents;
        }

        /// <summary>
        /// Routes a Java call to describeContents into the virtual C# method, so an override
        /// decides the returned flags.
        /// </summary>
        static int n_DescribeContents(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.AspectRatio __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.AspectRatio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DescribeContents ();
        }

#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']/method[@name='describeContents' and count(parameter)=0]"
        [Register ("describeContents", "()I", "GetDescribeContentsHandler")]
        public virtual unsafe int DescribeContents ()
        {
            const string __id = "describeContents.()I";
            try {
                // Passes null as the argument pointer because the signature takes no parameters.
                int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
                return __rm;
            } finally {
            }
        }

#pragma warning disable 1591

        [Register ("CREATOR")]
        public static global::Android.OS.IParcelableCreator Creator {
            get {
                // Field ids follow the pattern name.type; the type here is the Parcelable$Creator
                // interface, written with $ for a nested type.
                const string __id = "CREATOR.Landroid/os/Parcelable$Creator;";
                // Reads the static field on each access, and nothing in this class caches the
                // result.
                var __v = _members.StaticFields.GetObjectValue (__id);
                // TransferLocalRef makes the wrapper take over the local reference that the field
                // read returned, so no separate DeleteLocalRef is needed.
                return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
#pragma warning restore 1591

        static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
        static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler()
        {
            if (cb_writeToParcel_Landroid_os_Parcel_I == null)
                cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int>)n_WriteToParcel_Landroid_os_Parcel_I);
            return cb_writeToParcel_Landroid_os_Parcel_I;
        }

        /// <summary>
        /// Java entry for writeToParcel on a managed subclass. dest is looked up with DoNotTransfer
        /// because the Parcel reference belongs to the Java caller.
        /// </summary>
        static void n_WriteToParcel_Landroid_os_Parcel_I(IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
        {
            global::Com.Pellavex.Ucrop.Model.AspectRatio __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.AspectRatio> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.OS.Parcel dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
            // The raw int is cast straight to the enum without any check, so flag bits that the
            // enum does not name still pass through. For example, 1 becomes
            // ParcelableWriteFlags.ReturnValue.
            global::Android.OS.ParcelableWriteFlags flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
            __this.WriteToParcel (dest, flags);
        }

#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
        [Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
        public virtual unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null dest becomes a zero handle, leaving it to Java to react to a null Parcel.
                __args [0] = new JniArgumentValue ((dest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
                __args [1] = new JniArgumentValue ((int) flags);
                // Void call with two slots: the Parcel handle and the flags cast back to int,
                // matching (Landroid/os/Parcel;I)V.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
            } finally {
                // Holds dest reachable until Java has finished writing into it.
                global::System.GC.KeepAlive (dest);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']/method[@name='getAspectRatioTitle' and count(parameter)=0]"
        public virtual unsafe string AspectRatioTitle {
            [Register ("getAspectRatioTitle", "()Ljava/lang/String;", "GetGetAspectRatioTitleHandler")]
            get {
                const string __id = "getAspectRatioTitle.()Ljava/lang/String;";
                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // GetString converts the Java string to C# and, with TransferLocalRef, frees
                    // the local reference in the same step.
                    return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']/method[@name='getAspectRatioX' and count(parameter)=0]"
        public virtual unsafe float AspectRatioX {
            [Register ("getAspectRatioX", "()F", "GetGetAspectRatioXHandler")]
            get {
                const string __id = "getAspectRatioX.()F";
                try {
                    // Returns the Java float as is, with no conversion or range check in this
                    // layer.
                    float __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
                    return __rm;
                } finally {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='AspectRatio']/method[@name='getAspectRatioY' and count(parameter)=0]"
        public virtual unsafe float AspectRatioY {
            [Register ("getAspectRatioY", "()F", "GetGetAspectRatioYHandler")]
            get {
                const string __id = "getAspectRatioY.()F";
                try {
                    float __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
                    return __rm;
                } finally {
                }
            }
        }

        /// <summary>
        /// Static table keyed by the JNI class name. It resolves and caches each method and field
        /// ID on first use by its name.signature string, and it serves all instances. Every member
        /// of this class reads it.
        /// </summary>
        private static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/pellavex/ucrop/model/AspectRatio", typeof (AspectRatio));
    }
}
