using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Analytics {
	/// <summary>
	/// Statistics of one transformed track, as handed to the transformation listener.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/analytics/TrackTransformationInfo", DoNotGenerateAcw=true)]
	public class TrackTransformationInfo : global::Java.Lang.Object {

		protected TrackTransformationInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
