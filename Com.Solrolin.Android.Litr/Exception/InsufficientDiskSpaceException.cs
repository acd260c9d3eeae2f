using System;
using Android.Runtime;
using Android.Net;
using Java.Interop;

namespace Com.Solrolin.Android.Litr.Exception
{
    /// <summary>
    ///     Exception thrown when estimated size of the output file is bigger than the available disk space.
    /// </summary>
    [Register ("com/solrolin/android/litr/exception/InsufficientDiskSpaceException", DoNotGenerateAcw = true)]
    public unsafe class InsufficientDiskSpaceException : MediaTransformationException {
		/// <summary>
		/// Members resolve against this Java class rather than the base exception's, which is why
		/// class_ref is declared new.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/solrolin/android/litr/exception/InsufficientDiskSpaceException", typeof (InsufficientDiskSpaceException));

		internal new static IntPtr class_ref {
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

		protected InsufficientDiskSpaceException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		///     Constructs an instance of <see cref="InsufficientDiskSpaceException" />.
		/// </summary>
		///
		/// <param name="estimatedTargetFileSizeInBytes"> 
		///     The estimated target file size in bytes.
		/// </param>
		/// <param name="availableDiskSpaceInBytes"> 
		///     The available disk space in bytes.
		/// </param>
		[Register (".ctor", "(JJ)V", "")]
		public InsufficientDiskSpaceException (long estimatedTargetFileSizeInBytes, long availableDiskSpaceInBytes) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means a Java object already backs this peer, so creating
			// another would leave the first unowned.
			if (Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Both sizes go to Java as 64-bit longs, matching the J J in the signature.
			__args [0] = new JniArgumentValue (estimatedTargetFileSizeInBytes);
			__args [1] = new JniArgumentValue (availableDiskSpaceInBytes);
			// GetType() lets a managed subclass create an instance of its own Java type instead of
			// this exact class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(JJ)V", GetType (), __args);
			// The peer takes over the new object's local reference, so it must not be released
			// here.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(JJ)V", this, __args);
		}

		/// <summary>
		///     Constructs an instance of <see cref="InsufficientDiskSpaceException" />.
		/// </summary>
		///
		/// <param name="estimatedTargetFileSizeInBytes"> 
		///     The estimated target file size in bytes.
		/// </param>
		/// <param name="availableDiskSpaceInBytes"> 
		///     The available disk space in bytes.
		/// </param>
		/// <param name="cause"> 
		///     The throwable that is the cause of this exception.
		/// </param>
		[Register (".ctor", "(JJLjava/lang/Throwable;)V", "")]
		public InsufficientDiskSpaceException (long estimatedTargetFileSizeInBytes, long availableDiskSpaceInBytes, global::Java.Lang.Throwable cause) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (estimatedTargetFileSizeInBytes);
				__args [1] = new JniArgumentValue (availableDiskSpaceInBytes);
				// A null cause is passed as a null Java reference, giving an exception with no
				// cause.
				__args [2] = new JniArgumentValue ((object) cause == null ? IntPtr.Zero : cause.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(JJLjava/lang/Throwable;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(JJLjava/lang/Throwable;)V", this, __args);
			} finally {
				// Keeps cause reachable until the Java constructor has read its handle, even if
				// construction throws.
				GC.KeepAlive (cause);
			}
		}
	}
}
