/*
 * Exposes the Java ExifInfo class to C# as three int values (orientation, degrees and
 * translation), each with a getter and a setter. Property reads and writes in C# call the matching
 * Java getter or setter through the static _members table by name.signature. Java calls to those
 * methods on a managed subclass come back through the n_ methods, which the runtime binds through
 * the handlers named in each Register attribute. All state lives in the Java object, so a change
 * made through a setter is seen by any Java code holding the same object, such as a CropParameters
 * built from it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pellavex.Ucrop.Model
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']"
    [global::Android.Runtime.Register("com/pellavex/ucrop/model/ExifInfo", DoNotGenerateAcw = true)]
    public partial class ExifInfo : global::Java.Lang.Object
    {

        /// <summary>
        /// The JNI class reference for com/pellavex/ucrop/model/ExifInfo, shared by every instance.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Lets the inherited invoke helpers resolve IDs against ExifInfo through the shared member
        /// table.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// The boundary class the runtime uses to choose between a direct Java call and virtual
        /// dispatch to a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type paired with ThresholdClass; it is ExifInfo regardless of the instance's
        /// subclass.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java ExifInfo, such as the one returned by CropParameters.ExifInfo.
        /// transfer controls whether the reference is taken over.
        /// </summary>
        protected ExifInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']/constructor[@name='ExifInfo' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register(".ctor", "(III)V", "")]
        public unsafe ExifInfo(int exifOrientation, int exifDegrees, int exifTranslation) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when the runtime has already bound a Java object because Java
            // constructed a managed subclass instance.
            if (Handle != IntPtr.Zero)
                return;

            // No try/finally is needed: the three ints create no JNI references, so there is
            // nothing to free on failure.
            JniArgumentValue* __args = stackalloc JniArgumentValue[3];
            // The slots follow the (III)V order of orientation, degrees and translation; swapping
            // two ints would still compile but would store values in the wrong fields.
            __args[0] = new JniArgumentValue(exifOrientation);
            __args[1] = new JniArgumentValue(exifDegrees);
            __args[2] = new JniArgumentValue(exifTranslation);
            // Creates the Java object for the runtime type of this with the three-int constructor.
            var __r = _members.InstanceMethods.StartCreateInstance("(III)V", this.GetType(), __args);
            // The peer is bound before construction finishes, so callbacks during the Java
            // constructor resolve to this instance.
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Uses the same signature and arguments as StartCreateInstance so the same constructor
            // is matched.
            _members.InstanceMethods.FinishCreateInstance("(III)V", this, __args);
        }

        /// <summary>
        /// As with each property pair below, this delegate field is filled on first use by its
        /// handler and shared by every native registration of the method.
        /// </summary>
        static Delegate cb_getExifDegrees;
#pragma warning disable 0169
        /// <summary>
        /// Found through the Register attribute on the ExifDegrees getter and builds the wrapped
        /// delegate once.
        /// </summary>
        static Delegate GetGetExifDegreesHandler()
        {
            if (cb_getExifDegrees == null)
                cb_getExifDegrees = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetExifDegrees);
            return cb_getExifDegrees;
        }

        /// <summary>
        /// Java entry for getExifDegrees on a managed subclass; it reads the virtual property, so
        /// the override answers.
        /// </summary>
        static int n_GetExifDegrees(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.ExifInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ExifInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ExifDegrees;
        }

#pragma warning restore 0169

        static Delegate cb_setExifDegrees_I;
#pragma warning disable 0169
        /// <summary>
        /// Handler for the setter's Java entry point, found by name from the Register attribute on
        /// the set accessor.
        /// </summary>
        static Delegate GetSetExifDegrees_IHandler()
        {
            if (cb_setExifDegrees_I == null)
                cb_setExifDegrees_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetExifDegrees_I);
            return cb_setExifDegrees_I;
        }

        /// <summary>
        /// Receives the int from Java, finds the borrowed peer with DoNotTransfer and assigns the
        /// virtual property, so a subclass setter runs.
        /// </summary>
        static void n_SetExifDegrees_I(IntPtr jnienv, IntPtr native__this, int exifDegrees)
        {
            global::Com.Pellavex.Ucrop.Model.ExifInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ExifInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ExifDegrees = exifDegrees;
        }

#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']/method[@name='getExifDegrees' and count(parameter)=0]"
        public virtual unsafe int ExifDegrees
        {
            [Register("getExifDegrees", "()I", "GetGetExifDegreesHandler")]
            get
            {
                const string __id = "getExifDegrees.()I";
                try
                {
                    // Each read asks Java, so a value written by Java code is seen on the next
                    // read.
                    int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']/method[@name='setExifDegrees' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register("setExifDegrees", "(I)V", "GetSetExifDegrees_IHandler")]
            set
            {
                // (I)V means one int argument and no result, matching the single value slot below.
                const string __id = "setExifDegrees.(I)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // value is passed unchanged, and no range is checked in this layer.
                    __args[0] = new JniArgumentValue(value);
                    // The call has no result, so the change shows only in the Java object.
                    _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getExifOrientation;
#pragma warning disable 0169
        static Delegate GetGetExifOrientationHandler()
        {
            if (cb_getExifOrientation == null)
                cb_getExifOrientation = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetExifOrientation);
            return cb_getExifOrientation;
        }

        /// <summary>
        /// Routes a Java getExifOrientation call to the C# property so that an override supplies
        /// the value.
        /// </summary>
        static int n_GetExifOrientation(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.ExifInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ExifInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ExifOrientation;
        }

#pragma warning restore 0169

        static Delegate cb_setExifOrientation_I;
#pragma warning disable 0169
        static Delegate GetSetExifOrientation_IHandler()
        {
            if (cb_setExifOrientation_I == null)
                cb_setExifOrientation_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetExifOrientation_I);
            return cb_setExifOrientation_I;
        }

        /// <summary>
        /// Routes a Java setExifOrientation call to the C# setter, passing the raw int through.
        /// </summary>
        static void n_SetExifOrientation_I(IntPtr jnienv, IntPtr native__this, int exifOrientation)
        {
            global::Com.Pellavex.Ucrop.Model.ExifInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ExifInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ExifOrientation = exifOrientation;
        }

#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']/method[@name='getExifOrientation' and count(parameter)=0]"
        public virtual unsafe int ExifOrientation
        {
            [Register("getExifOrientation", "()I", "GetGetExifOrientationHandler")]
            get
            {
                const string __id = "getExifOrientation.()I";
                try
                {
                    // Reads the orientation from the Java object on each access.
                    int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']/method[@name='setExifOrientation' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register("setExifOrientation", "(I)V", "GetSetExifOrientation_IHandler")]
            set
            {
                const string __id = "setExifOrientation.(I)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(value);
                    // Writes the new orientation into the Java object.
                    _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getExifTranslation;
#pragma warning disable 0169
        static Delegate GetGetExifTranslationHandler()
        {
            if (cb_getExifTranslation == null)
                cb_getExifTranslation = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetExifTranslation);
            return cb_getExifTranslation;
        }

        static int n_GetExifTranslation(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.ExifInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ExifInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Java entry for getExifTranslation; it returns whatever the C# property yields.
            return __this.ExifTranslation;
        }

#pragma warning restore 0169

        static Delegate cb_setExifTranslation_I;
#pragma warning disable 0169
        static Delegate GetSetExifTranslation_IHandler()
        {
            if (cb_setExifTranslation_I == null)
                cb_setExifTranslation_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetExifTranslation_I);
            return cb_setExifTranslation_I;
        }

        static void n_SetExifTranslation_I(IntPtr jnienv, IntPtr native__this, int exifTranslation)
        {
            global::Com.Pellavex.Ucrop.Model.ExifInfo __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ExifInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Java entry for setExifTranslation; it assigns through the virtual property so a
            // subclass override runs.
            __this.ExifTranslation = exifTranslation;
        }

#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']/method[@name='getExifTranslation' and count(parameter)=0]"
        public virtual unsafe int ExifTranslation
        {
            [Register("getExifTranslation", "()I", "GetGetExifTranslationHandler")]
            get
            {
                const string __id = "getExifTranslation.()I";
                try
                {
                    // Reads the translation from the Java object on each access.
                    int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='ExifInfo']/method[@name='setExifTranslation' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register("setExifTranslation", "(I)V", "GetSetExifTranslation_IHandler")]
            set
            {
                const string __id = "setExifTranslation.(I)V";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(value);
                    // Stores value in the Java object through setExifTranslation.
                    _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// The static member table for every call in this class. It is keyed by the JNI class name
        /// and caches each ID after its first lookup.
        /// </summary>
        private static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/pellavex/ucrop/model/ExifInfo", typeof(ExifInfo));
    }
}
