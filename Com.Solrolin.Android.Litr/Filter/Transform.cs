using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Filter {
	/// <summary>
	/// Size, position and rotation that a video filter applies to its frame.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/Transform", DoNotGenerateAcw=true)]
	public class Transform : global::Java.Lang.Object {

		protected Transform (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
