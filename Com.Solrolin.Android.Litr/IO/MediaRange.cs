using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.IO {
	/// <summary>
	/// The part of the source media, in microseconds, that a transformation reads.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/io/MediaRange", DoNotGenerateAcw=true)]
	public class MediaRange : global::Java.Lang.Object {

		protected MediaRange (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(JJ)V", "")]
		public MediaRange (long start, long end) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
		}
	}
}
