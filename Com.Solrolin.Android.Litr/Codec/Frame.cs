using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Codec {
	/// <summary>
	/// A codec buffer slot, passed between decoders, encoders, renderers and filters by its Java peer.
	/// </summary>
	[global::Android.Runtime.Register ("com/solrolin/android/litr/codec/Frame", DoNotGenerateAcw=true)]
	public class Frame : global::Java.Lang.Object {

		protected Frame (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
