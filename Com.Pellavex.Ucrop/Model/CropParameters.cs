/*
 * Exposes the Java CropParameters class to C#. It is built from seven values: maximum result width
 * and height, a Bitmap.CompressFormat, a compression quality, input and output paths, and an
 * ExifInfo. After construction it offers only getters, each calling the matching Java getter
 * through the static _members table by its name.signature id. The n_ methods carry calls in the
 * other direction: when Java calls a getter that a managed subclass overrides, the handler named
 * in the Register attribute supplies a delegate that runs the C# property. All values live in the
 * Java object, and strings and object references cross the boundary as JNI references that are
 * freed or taken over at each crossing.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pellavex.Ucrop.Model
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']"
    [global::Android.Runtime.Register("com/pellavex/ucrop/model/CropParameters", DoNotGenerateAcw = true)]
    public partial class CropParameters : global::Java.Lang.Object
    {

        /// <summary>
        /// The JNI class reference for com/pellavex/ucrop/model/CropParameters, taken from _members
        /// and shared by all instances rather than tied to any one object.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base class the shared member table, so inherited invoke helpers resolve IDs
        /// against this Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// The class handle the runtime compares against to decide whether a virtual call can go
        /// straight to the Java method or must dispatch to a managed override.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed counterpart of ThresholdClass; it is CropParameters itself, even when the
        /// instance is a subclass.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java CropParameters that reaches C#, for example one returned by a
        /// Java method. transfer decides whether javaReference is taken over.
        /// </summary>
        protected CropParameters(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/constructor[@name='CropParameters' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.graphics.Bitmap.CompressFormat'] and parameter[4][@type='int'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='com.pellavex.ucrop.model.ExifInfo']]"
        [Register(".ctor", "(IILandroid/graphics/Bitmap$CompressFormat;ILjava/lang/String;Ljava/lang/String;Lcom/pellavex/ucrop/model/ExifInfo;)V", "")]
        public unsafe CropParameters(int maxResultImageSizeX, int maxResultImageSizeY, global::Android.Graphics.Bitmap.CompressFormat compressFormat, int compressQuality, string imageInputPath, string imageOutputPath, global::Com.Pellavex.Ucrop.Model.ExifInfo exifInfo) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the runtime has already bound a Java object, as happens when
            // Java itself constructed a managed subclass instance.
            if (Handle != IntPtr.Zero)
                return;

            // Both paths become Java string local references before the try, so the finally block
            // can free them whether or not construction succeeds.
            IntPtr native_imageInputPath = global::Android.Runtime.JNIEnv.NewString(imageInputPath);
            IntPtr native_imageOutputPath = global::Android.Runtime.JNIEnv.NewString(imageOutputPath);
            try
            {
                // Seven slots, in the exact order of the JNI signature: int, int, CompressFormat,
                // int, String, String, ExifInfo. Swapping any two would pass values to the wrong
                // parameters.
                JniArgumentValue* __args = stackalloc JniArgumentValue[7];
                __args[0] = new JniArgumentValue(maxResultImageSizeX);
                __args[1] = new JniArgumentValue(maxResultImageSizeY);
                // CompressFormat is a Java enum object rather than an int, so its handle is
                // passed; null becomes a zero handle.
                __args[2] = new JniArgumentValue((compressFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object)compressFormat).Handle);
                __args[3] = new JniArgumentValue(compressQuality);
                __args[4] = new JniArgumentValue(native_imageInputPath);
                __args[5] = new JniArgumentValue(native_imageOutputPath);
                // ExifInfo is passed by the handle of its Java peer. The Java object holds that
                // reference, not the C# wrapper, so later changes to the ExifInfo through its
                // setters are visible to Java.
                __args[6] = new JniArgumentValue((exifInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object)exifInfo).Handle);
                // Creates the Java object for the runtime type of this, using the seven-parameter
                // constructor selected by the signature string.
                var __r = _members.InstanceMethods.StartCreateInstance("(IILandroid/graphics/Bitmap$CompressFormat;ILjava/lang/String;Ljava/lang/String;Lcom/pellavex/ucrop/model/ExifInfo;)V", this.GetType(), __args);
                // Binds the peer before FinishCreateInstance, so that callbacks raised during the
                // Java constructor can resolve this instance.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Must repeat the signature and arguments given to StartCreateInstance, or the
                // constructor lookup would no longer match.
                _members.InstanceMethods.FinishCreateInstance("(IILandroid/graphics/Bitmap$CompressFormat;ILjava/lang/String;Ljava/lang/String;Lcom/pellavex/ucrop/model/ExifInfo;)V", this, __args);
            }
            finally
            {
                // Deletes both temporary string references. The Java constructor has already run,
                // and it keeps its own references to anything it stores.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_imageInputPath);
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_imageOutputPath);
                // Keeps the two object arguments reachable until after the JNI calls, so their
                // Java references remain valid while Java reads them.
                global::System.GC.KeepAlive(compressFormat);
                global::System.GC.KeepAlive(exifInfo);
            }
        }

        /// <summary>
        /// The same pattern runs through every getter below: a cached delegate field, a handler
        /// method found through the Register attribute, and an n_ method that Java calls for
        /// managed overrides.
        /// </summary>
        static Delegate cb_getCompressFormat;
#pragma warning disable 0169
        /// <summary>
        /// Builds the delegate lazily on the first request and returns the cached one afterwards.
        /// </summary>
        static Delegate GetGetCompressFormatHandler()
        {
            if (cb_getCompressFormat == null)
                cb_getCompressFormat = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetCompressFormat);
            return cb_getCompressFormat;
        }

        /// <summary>
        /// Reached from Java only for a subclass that overrides CompressFormat; native__this is
        /// borrowed, hence DoNotTransfer.
        /// </summary>
        static IntPtr n_GetCompressFormat(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.CropParameters __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.CropParameters>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle gives Java a new local reference to the enum object returned by the
            // C# property.
            return JNIEnv.ToLocalJniHandle(__this.CompressFormat);
        }

#pragma warning restore 0169

        static Delegate cb_getCompressQuality;
#pragma warning disable 0169
        static Delegate GetGetCompressQualityHandler()
        {
            if (cb_getCompressQuality == null)
                cb_getCompressQuality = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetCompressQuality);
            return cb_getCompressQuality;
        }

        /// <summary>
        /// Returns the int from the C# property, whose meaning and range are left to the Java side,
        /// because this layer does not check them.
        /// </summary>
        static int n_GetCompressQuality(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.CropParameters __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.CropParameters>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.CompressQuality;
        }

#pragma warning restore 0169

        static Delegate cb_getExifInfo;
#pragma warning disable 0169
        static Delegate GetGetExifInfoHandler()
        {
            if (cb_getExifInfo == null)
                cb_getExifInfo = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetExifInfo);
            return cb_getExifInfo;
        }

        /// <summary>
        /// Routes getExifInfo to the C# property so that an override can supply a different
        /// ExifInfo.
        /// </summary>
        static IntPtr n_GetExifInfo(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.CropParameters __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.CropParameters>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Turns the returned ExifInfo peer into a local reference that the Java caller takes
            // over.
            return JNIEnv.ToLocalJniHandle(__this.ExifInfo);
        }

#pragma warning restore 0169

        static Delegate cb_getImageInputPath;
#pragma warning disable 0169
        static Delegate GetGetImageInputPathHandler()
        {
            if (cb_getImageInputPath == null)
                cb_getImageInputPath = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetImageInputPath);
            return cb_getImageInputPath;
        }

        static IntPtr n_GetImageInputPath(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.CropParameters __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.CropParameters>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The C# string goes back as a new Java string local reference.
            return JNIEnv.NewString(__this.ImageInputPath);
        }

#pragma warning restore 0169

        static Delegate cb_getImageOutputPath;
#pragma warning disable 0169
        static Delegate GetGetImageOutputPathHandler()
        {
            if (cb_getImageOutputPath == null)
                cb_getImageOutputPath = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetImageOutputPath);
            return cb_getImageOutputPath;
        }

        static IntPtr n_GetImageOutputPath(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.CropParameters __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.CropParameters>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Same conversion as n_GetImageInputPath, applied to the output path.
            return JNIEnv.NewString(__this.ImageOutputPath);
        }

#pragma warning restore 0169

        static Delegate cb_getMaxResultImageSizeX;
#pragma warning disable 0169
        static Delegate GetGetMaxResultImageSizeXHandler()
        {
            if (cb_getMaxResultImageSizeX == null)
                cb_getMaxResultImageSizeX = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetMaxResultImageSizeX);
            return cb_getMaxResultImageSizeX;
        }

        /// <summary>
        /// The width limit returns as a plain int, with no references involved.
        /// </summary>
        static int n_GetMaxResultImageSizeX(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.CropParameters __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.CropParameters>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MaxResultImageSizeX;
        }

#pragma warning restore 0169

        static Delegate cb_getMaxResultImageSizeY;
#pragma warning disable 0169
        static Delegate GetGetMaxResultImageSizeYHandler()
        {
            if (cb_getMaxResultImageSizeY == null)
                cb_getMaxResultImageSizeY = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_GetMaxResultImageSizeY);
            return cb_getMaxResultImageSizeY;
        }

        /// <summary>
        /// Mirror of n_GetMaxResultImageSizeX for the height limit.
        /// </summary>
        static int n_GetMaxResultImageSizeY(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Pellavex.Ucrop.Model.CropParameters __this = global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.CropParameters>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MaxResultImageSizeY;
        }

#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/method[@name='getCompressFormat' and count(parameter)=0]"
        public virtual unsafe global::Android.Graphics.Bitmap.CompressFormat CompressFormat
        {
            [Register("getCompressFormat", "()Landroid/graphics/Bitmap$CompressFormat;", "GetGetCompressFormatHandler")]
            get
            {
                // Object-returning ids carry the full type in the signature; $ separates the
                // nested CompressFormat from Bitmap.
                const string __id = "getCompressFormat.()Landroid/graphics/Bitmap$CompressFormat;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Wraps the returned enum object and takes over its local reference with
                    // TransferLocalRef, so nothing else needs freeing.
                    return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap.CompressFormat>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/method[@name='getCompressQuality' and count(parameter)=0]"
        public virtual unsafe int CompressQuality
        {
            [Register("getCompressQuality", "()I", "GetGetCompressQualityHandler")]
            get
            {
                const string __id = "getCompressQuality.()I";
                try
                {
                    // Reads the quality directly from the Java getter; no value is stored on the
                    // C# side.
                    int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/method[@name='getExifInfo' and count(parameter)=0]"
        public virtual unsafe global::Com.Pellavex.Ucrop.Model.ExifInfo ExifInfo
        {
            [Register("getExifInfo", "()Lcom/pellavex/ucrop/model/ExifInfo;", "GetGetExifInfoHandler")]
            get
            {
                const string __id = "getExifInfo.()Lcom/pellavex/ucrop/model/ExifInfo;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Returns a C# wrapper for the ExifInfo that Java holds, which is the same
                    // Java object passed in to the constructor unless Java replaced it.
                    return global::Java.Lang.Object.GetObject<global::Com.Pellavex.Ucrop.Model.ExifInfo>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/method[@name='getImageInputPath' and count(parameter)=0]"
        public virtual unsafe string ImageInputPath
        {
            [Register("getImageInputPath", "()Ljava/lang/String;", "GetGetImageInputPathHandler")]
            get
            {
                const string __id = "getImageInputPath.()Ljava/lang/String;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Converts and frees the returned Java string in a single GetString call.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/method[@name='getImageOutputPath' and count(parameter)=0]"
        public virtual unsafe string ImageOutputPath
        {
            [Register("getImageOutputPath", "()Ljava/lang/String;", "GetGetImageOutputPathHandler")]
            get
            {
                const string __id = "getImageOutputPath.()Ljava/lang/String;";
                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // Same conversion as ImageInputPath, applied to the output path.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/method[@name='getMaxResultImageSizeX' and count(parameter)=0]"
        public virtual unsafe int MaxResultImageSizeX
        {
            [Register("getMaxResultImageSizeX", "()I", "GetGetMaxResultImageSizeXHandler")]
            get
            {
                const string __id = "getMaxResultImageSizeX.()I";
                try
                {
                    // Each read calls into Java again, so repeated reads cost one JNI call each.
                    int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.pellavex.ucrop.model']/class[@name='CropParameters']/method[@name='getMaxResultImageSizeY' and count(parameter)=0]"
        public virtual unsafe int MaxResultImageSizeY
        {
            [Register("getMaxResultImageSizeY", "()I", "GetGetMaxResultImageSizeYHandler")]
            get
            {
                const string __id = "getMaxResultImageSizeY.()I";
                try
                {
                    // Mirror of MaxResultImageSizeX for the height limit.
                    int __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// The static member table behind every call in this class. It is keyed by the JNI class
        /// name and caches IDs by their name.signature strings after the first lookup.
        /// </summary>
        private static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/pellavex/ucrop/model/CropParameters", typeof(CropParameters));
    }
}
