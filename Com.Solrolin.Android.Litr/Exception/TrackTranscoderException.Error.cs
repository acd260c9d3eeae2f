using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Exception {
	public partial class TrackTranscoderException {
		/// <summary>
		/// The kind of codec failure a TrackTranscoderException reports.
		/// </summary>
		[global::Android.Runtime.Register ("com/solrolin/android/litr/exception/TrackTranscoderException$Error", DoNotGenerateAcw=true)]
		public sealed class Error : global::Java.Lang.Enum {

			internal Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
