/*
 * Exposes the three constants of a Java enum, plus its valueOf and values methods, as a sealed
 * managed class. Every member goes through the static _members table, which resolves the Java
 * class once and finds fields and methods by a "name.signature" key. Each call that returns a Java
 * object hands its local reference to GetObject, which turns it into a managed Alignment peer and
 * releases the reference. There is no public constructor, so instances come only from these
 * members or from the runtime wrapping an existing Java handle.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace FlowLayout
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.xiaofeng.flowlayoutmanager']/class[@name='Alignment']"
    [global::Android.Runtime.Register ("com/xiaofeng/flowlayoutmanager/Alignment", DoNotGenerateAcw=true)]
    public sealed partial class Alignment : global::Java.Lang.Enum {
        
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        
        /// <summary>
        /// The JNI class name here must be the same one the class's Register attribute names, since
        /// every field and method lookup below is resolved against it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("com/xiaofeng/flowlayoutmanager/Alignment", typeof (Alignment));

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java enum object; transfer says whether this
        /// peer takes over javaReference.
        /// </summary>
        internal Alignment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [Register ("valueOf", "(Ljava/lang/String;)Lcom/xiaofeng/flowlayoutmanager/Alignment;", "")]
        public new static unsafe global::FlowLayout.Alignment ValueOf (string name)
		{
			// The Java string is a local reference owned by this method, so finally deletes it
			// whether valueOf returns or throws; a name matching no constant makes Java's valueOf
			// throw.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/xiaofeng/flowlayoutmanager/Alignment;", __args);
				return global::Java.Lang.Object.GetObject<global::FlowLayout.Alignment>(__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[Register ("values", "()[Lcom/xiaofeng/flowlayoutmanager/Alignment;", "")]
		public new static unsafe global::FlowLayout.Alignment[] Values () {
			// GetArray builds a managed Alignment array from the Java array that values() returns,
			// then releases the array reference.
			var __ret = (global::FlowLayout.Alignment[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/xiaofeng/flowlayoutmanager/Alignment;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::FlowLayout.Alignment));
			return __ret;
		}

		[Register ("CENTER")]
		public static Alignment Center {
			// Each read fetches the static field again over JNI; nothing is cached on the managed
			// side.
			get {
				return global::Java.Lang.Object.GetObject<global::FlowLayout.Alignment> (_members.StaticFields.GetObjectValue ("CENTER.Lcom/xiaofeng/flowlayoutmanager/Alignment;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("LEFT")]
		public static Alignment Left {
			get {
				return global::Java.Lang.Object.GetObject<global::FlowLayout.Alignment> (_members.StaticFields.GetObjectValue ("LEFT.Lcom/xiaofeng/flowlayoutmanager/Alignment;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("RIGHT")]
		public static Alignment Right {
			get {
				return global::Java.Lang.Object.GetObject<global::FlowLayout.Alignment> (_members.StaticFields.GetObjectValue ("RIGHT.Lcom/xiaofeng/flowlayoutmanager/Alignment;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
