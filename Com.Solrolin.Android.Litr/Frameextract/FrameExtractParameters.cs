using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Frameextract {
	/// <summary>
	/// What to extract: the source, the timestamp and the output size.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/frameextract/FrameExtractParameters", DoNotGenerateAcw=true)]
	public class FrameExtractParameters : global::Java.Lang.Object {

		protected FrameExtractParameters (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
