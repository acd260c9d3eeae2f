/*
 * Lets managed code create, throw, catch and inspect the exception types of the litr exception
 * package through JNI. MediaTransformationException is the abstract peer of a Java exception.
 * MediaTargetException extends it with constructors that take an Error value, an output Uri or
 * path string, an int format and a cause, and with GetError. The nested Error class mirrors a Java
 * enum whose constants, valueOf and values are read over JNI on each call. Each type keeps a
 * static JniPeerMembers table keyed by its JNI class name, Java reaches managed overrides through
 * lazily built callback delegates, and MediaTransformationExceptionInvoker is a concrete type for
 * wrapping instances of the abstract base.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Solrolin.Android.Litr.Exception;

namespace Com.Solrolin.Android.Litr.Exception {
    // Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException']"
    [global::Android.Runtime.Register("com/solrolin/android/litr/exception/MediaTargetException", DoNotGenerateAcw=true)]
    public class MediaTargetException : global::Com.Solrolin.Android.Litr.Exception.MediaTransformationException {

        /// <summary>
        /// JNI class reference for the Java MediaTargetException class, read from this type's own
        /// _members table; the new modifier hides the base class's member of the same name, so each
        /// level returns its own class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Wraps a Java object that already exists, as when a Java reference is turned into a
        /// managed peer; transfer says whether this peer takes over the passed reference or leaves
        /// it with the caller.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected MediaTargetException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Cached delegate for the getError callback, built on first request and reused after that.
        /// </summary>
        static Delegate cb_getError;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on GetError, so the runtime can look it up when a
        /// managed subclass overrides GetError; the null check makes every later request return the
        /// same delegate.
        /// </summary>
        static Delegate GetGetErrorHandler ()
        {
            if (cb_getError == null)
                cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
            return cb_getError;
        }

        /// <summary>
        /// Entry point when Java calls getError on an object whose managed peer overrides it. The
        /// this reference is looked up with DoNotTransfer because it still belongs to the Java
        /// caller, and the managed result is turned into a local JNI handle that Java receives as
        /// its return value.
        /// </summary>
        static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Solrolin.Android.Litr.Exception.MediaTargetException __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTargetException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.GetError ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException']/constructor[@name='MediaTargetException' and count(parameter)=4 and parameter[1][@type='com.solrolin.android.litr.exception.MediaTargetException.Error'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.Throwable']]"
        [Register (".ctor", "(Lcom/solrolin/android/litr/exception/MediaTargetException$Error;Landroid/net/Uri;ILjava/lang/Throwable;)V", "")]
        public unsafe MediaTargetException (global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error error, global::Android.Net.Uri outputFileUri, int outputFormat, global::Java.Lang.Throwable cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The base call passes IntPtr.Zero, so a nonzero Handle here means a Java object was
            // already attached during construction; creating a second one is then skipped.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // One argument slot per parameter of the Java constructor signature, on the stack,
                // so nothing has to be freed once the method returns.
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                // A null managed argument goes to Java as a null reference (IntPtr.Zero);
                // otherwise the wrapper's current JNI handle is passed. The Uri and cause
                // arguments use the same rule.
                __args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
                __args [1] = new JniArgumentValue ((outputFileUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outputFileUri).Handle);
                // The int format crosses by value and needs no handle or cleanup.
                __args [2] = new JniArgumentValue (outputFormat);
                __args [3] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cause).Handle);
                // Creation is split in two. StartCreateInstance allocates the Java object for the
                // runtime type of this, which may be a managed subclass. The handle is attached
                // before FinishCreateInstance runs the Java constructor, so this peer is already
                // bound when that constructor body runs.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/solrolin/android/litr/exception/MediaTargetException$Error;Landroid/net/Uri;ILjava/lang/Throwable;)V", ((object) this).GetType (), __args);
                // TransferLocalRef hands the local reference returned by StartCreateInstance to
                // this peer, which owns it from then on.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/solrolin/android/litr/exception/MediaTargetException$Error;Landroid/net/Uri;ILjava/lang/Throwable;)V", this, __args);
            } finally {
                // Keeps the managed wrappers reachable until the JNI calls are done, so the
                // handles placed in the argument slots stay valid while Java uses them.
                global::System.GC.KeepAlive (error);
                global::System.GC.KeepAlive (outputFileUri);
                global::System.GC.KeepAlive (cause);
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException']/constructor[@name='MediaTargetException' and count(parameter)=4 and parameter[1][@type='com.solrolin.android.litr.exception.MediaTargetException.Error'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.Throwable']]"
        [Register (".ctor", "(Lcom/solrolin/android/litr/exception/MediaTargetException$Error;Ljava/lang/String;ILjava/lang/Throwable;)V", "")]
        public unsafe MediaTargetException (global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error error, string outputFilePath, int outputFormat, global::Java.Lang.Throwable cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // The path becomes a new Java string held as a local reference. Because Java receives
            // that new reference rather than a wrapper's handle, outputFilePath needs no KeepAlive
            // in the finally block.
            IntPtr native_outputFilePath = JNIEnv.NewString (outputFilePath);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
                __args [1] = new JniArgumentValue (native_outputFilePath);
                __args [2] = new JniArgumentValue (outputFormat);
                __args [3] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cause).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/solrolin/android/litr/exception/MediaTargetException$Error;Ljava/lang/String;ILjava/lang/Throwable;)V", ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/solrolin/android/litr/exception/MediaTargetException$Error;Ljava/lang/String;ILjava/lang/Throwable;)V", this, __args);
            } finally {
                // Deletes the path string's local reference whether or not construction threw, so
                // repeated construction does not fill the JNI local reference table.
                JNIEnv.DeleteLocalRef (native_outputFilePath);
                global::System.GC.KeepAlive (error);
                global::System.GC.KeepAlive (cause);
            }
        }

        /// <summary>
        /// Lookup table for the Java class named by this JNI type name. Every constructor, method
        /// and class access in this type goes through it with a key of name and signature, and the
        /// typeof binds the table to this managed type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/exception/MediaTargetException", typeof (MediaTargetException));
        /// <summary>
        /// Returns this level's table, so calls routed through the runtime resolve against
        /// MediaTargetException rather than against the base class's table.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report the Java class and managed type at which this
        /// binding level sits; both come from the same _members table as every other lookup.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException']/method[@name='getError' and count(parameter)=0]"
        [Register ("getError", "()Lcom/solrolin/android/litr/exception/MediaTargetException$Error;", "GetGetErrorHandler")]
        public virtual unsafe global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error GetError ()
        {
            // Calls getError virtually with no arguments, so an override on the Java side is used;
            // the returned local reference is wrapped as an Error peer that takes ownership of it.
            return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getError.()Lcom/solrolin/android/litr/exception/MediaTargetException$Error;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// <para>Error enum</para>
        /// </summary>
        // Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException.Error']"
        [global::Android.Runtime.Register("com/solrolin/android/litr/exception/MediaTargetException$Error", DoNotGenerateAcw=true)]
        public sealed class Error : global::Java.Lang.Enum {

            // Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException.Error']/field[@name='INVALID_PARAMS']"
            [Register ("INVALID_PARAMS")]
            public static global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error InvalidParams {
                // Each read fetches the static INVALID_PARAMS field from Java again and wraps the
                // result, taking over the returned local reference; the property itself stores
                // nothing between reads.
                get {
                    return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error> (_members.StaticFields.GetObjectValue ("INVALID_PARAMS.Lcom/solrolin/android/litr/exception/MediaTargetException$Error;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException.Error']/field[@name='IO_FAILUE']"
            [Register ("IO_FAILUE")]
            public static global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error IoFailue {
                // Same pattern as InvalidParams, reading the static IO_FAILUE field on every
                // access.
                get {
                    return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error> (_members.StaticFields.GetObjectValue ("IO_FAILUE.Lcom/solrolin/android/litr/exception/MediaTargetException$Error;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException.Error']/field[@name='UNSUPPORTED_URI_TYPE']"
            [Register ("UNSUPPORTED_URI_TYPE")]
            public static global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error UnsupportedUriType {
                // Same pattern again, reading the static UNSUPPORTED_URI_TYPE field on every
                // access.
                get {
                    return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error> (_members.StaticFields.GetObjectValue ("UNSUPPORTED_URI_TYPE.Lcom/solrolin/android/litr/exception/MediaTargetException$Error;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// JNI class reference for the nested Java enum, whose binary name joins it to
            /// MediaTargetException with a $.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Internal, so outside this assembly existing Java constants can only be reached, not
            /// wrapped or created; combined with sealed, no managed type can add new Error values.
            /// </summary>
            internal Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Separate lookup table for the enum class; members of Error resolve here and never
            /// through the outer exception's table.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/exception/MediaTargetException$Error", typeof (Error));
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Reports the enum's Java class and managed type from its own table, mirroring the
            /// outer class.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException.Error']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("valueOf", "(Ljava/lang/String;)Lcom/solrolin/android/litr/exception/MediaTargetException$Error;", "")]
            public static unsafe global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error ValueOf (string name)
            {
                // The name becomes a Java string local reference that is freed in finally even if
                // the call throws. For "IO_FAILUE", Java's valueOf returns that constant, which is
                // then wrapped as an Error.
                IntPtr native_name = JNIEnv.NewString (name);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_name);
                    // Static call, so no instance is passed; the key joins the method name and its
                    // JNI signature with a dot.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/solrolin/android/litr/exception/MediaTargetException$Error;", __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_name);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTargetException.Error']/method[@name='values' and count(parameter)=0]"
            [Register ("values", "()[Lcom/solrolin/android/litr/exception/MediaTargetException$Error;", "")]
            public static unsafe global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error[] Values ()
            {
                // Calls the static values method and converts the returned Java array into a
                // managed Error array, one element per constant in Java declaration order;
                // TransferLocalRef lets the conversion release the array's local reference.
                return (global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/solrolin/android/litr/exception/MediaTargetException$Error;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Solrolin.Android.Litr.Exception.MediaTargetException.Error));
            }

        }
    }
}
namespace Com.Solrolin.Android.Litr.Exception {
    // Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTransformationException']"
    [global::Android.Runtime.Register("com/solrolin/android/litr/exception/MediaTransformationException", DoNotGenerateAcw=true)]
    public abstract class MediaTransformationException : global::Java.Lang.Exception {

        /// <summary>
        /// JNI class reference for the abstract base Java class, from this level's own table.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Wraps an existing Java object; subclasses chain to it with the reference and ownership
        /// they were given.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected MediaTransformationException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Cached delegate for the setJobId callback, built once on first request.
        /// </summary>
        static Delegate cb_setJobId_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on SetJobId, so a managed subclass that overrides
        /// SetJobId can be reached from Java; the null check reuses the cached delegate.
        /// </summary>
        static Delegate GetSetJobId_Ljava_lang_String_Handler ()
        {
            if (cb_setJobId_Ljava_lang_String_ == null)
                cb_setJobId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetJobId_Ljava_lang_String_);
            return cb_setJobId_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point when Java calls setJobId on an object whose managed peer overrides SetJobId.
        /// Both incoming references belong to the Java caller, hence DoNotTransfer for each, and
        /// jobId is converted to a managed string before the virtual call.
        /// </summary>
        static void n_SetJobId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_jobId)
        {
            global::Com.Solrolin.Android.Litr.Exception.MediaTransformationException __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTransformationException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string jobId = JNIEnv.GetString (native_jobId, JniHandleOwnership.DoNotTransfer);
            __this.SetJobId (jobId);
        }
#pragma warning restore 0169

        /// <summary>
        /// Lookup table for the abstract Java base class, used by this level's constructor and
        /// methods.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/exception/MediaTransformationException", typeof (MediaTransformationException));
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Creates a new Java exception with the given cause. As the class is abstract, this only
        /// runs as part of a subclass's constructor chain, and StartCreateInstance receives that
        /// subclass's runtime type.
        /// </summary>
        [Register (".ctor", "(Ljava/lang/Throwable;)V", "")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public unsafe MediaTransformationException (global::Java.Lang.Throwable cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle already attached during construction means the Java object exists, so no
            // second one is made.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null cause is sent as a Java null reference; otherwise the cause's handle is
                // passed.
                __args [0] = new JniArgumentValue ((cause == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cause).Handle);
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;)V", ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;)V", this, __args);
            } finally {
                // Keeps the cause wrapper reachable until both creation steps have finished with
                // its handle.
                global::System.GC.KeepAlive (cause);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTransformationException']/method[@name='setJobId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("setJobId", "(Ljava/lang/String;)V", "GetSetJobId_Ljava_lang_String_Handler")]
        public virtual unsafe void SetJobId (string jobId)
        {
            // jobId is passed as a new Java string local reference and deleted in finally after
            // the call returns or throws.
            IntPtr native_jobId = JNIEnv.NewString (jobId);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_jobId);
                // The call dispatches on the Java object, so a setJobId override on the Java side
                // takes effect.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setJobId.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_jobId);
            }
        }

        /// <summary>
        /// Cached delegate for the toString callback.
        /// </summary>
        static Delegate cb_toString;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on ToString; built lazily and reused on every later
        /// request.
        /// </summary>
        static Delegate GetToStringHandler ()
        {
            if (cb_toString == null)
                cb_toString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToString);
            return cb_toString;
        }

        /// <summary>
        /// Entry point when Java calls toString on an object whose managed peer overrides ToString;
        /// the this reference stays owned by the Java caller.
        /// </summary>
        static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Solrolin.Android.Litr.Exception.MediaTransformationException __this = global::Java.Lang.Object.GetObject<global::Com.Solrolin.Android.Litr.Exception.MediaTransformationException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns a new Java string local reference built from the managed ToString result,
            // which Java receives as the value of toString.
            return JNIEnv.NewString (__this.ToString ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTransformationException']/method[@name='toString' and count(parameter)=0]"
        [Register ("toString", "()Ljava/lang/String;", "GetToStringHandler")]
        public override unsafe string ToString ()
        {
            // Calls Java toString and converts the result to a managed string; TransferLocalRef
            // releases the returned local reference once converted.
            return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("toString.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.solrolin.android.litr.exception']/class[@name='MediaTransformationException']"
    [global::Android.Runtime.Register ("com/solrolin/android/litr/exception/MediaTransformationException", DoNotGenerateAcw=true)]
    internal class MediaTransformationExceptionInvoker : global::Com.Solrolin.Android.Litr.Exception.MediaTransformationException {
        /// <summary>
        /// The abstract MediaTransformationException cannot be instantiated, so this concrete
        /// subclass, registered under the same Java class name, gives the runtime a type it can
        /// construct when wrapping such a Java object.
        /// </summary>
        public MediaTransformationExceptionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// Its own table for the same Java class, tied to the Invoker type rather than the abstract
        /// base.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/exception/MediaTransformationException", typeof (MediaTransformationExceptionInvoker));
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Only ThresholdType is overridden here; ThresholdClass is inherited from the base and
        /// names the same Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
    }

}
