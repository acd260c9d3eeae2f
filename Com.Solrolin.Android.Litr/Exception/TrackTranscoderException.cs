/*
 * Managed peer of the Java exception raised when one track's transcoding fails; the nested Error
 * enum gives the kind of failure.
 */
using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Exception {
	/// <summary>
	/// Thrown when transcoding one track fails.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/exception/TrackTranscoderException", DoNotGenerateAcw=true)]
	public partial class TrackTranscoderException : global::Com.Solrolin.Android.Litr.Exception.MediaTransformationException {

		/// <summary>
		/// Wraps an existing Java reference; transfer says who owns the handle.
		/// </summary>
		protected TrackTranscoderException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
