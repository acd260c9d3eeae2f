/*
 * Extends IGlFilter with one more Java method that takes an int and a float array.
 */
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Filter {
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/GlFrameRenderFilter", "", "Com.Solrolin.Android.Litr.Filter.IGlFrameRenderFilterInvoker")]
	public interface IGlFrameRenderFilter : global::Com.Solrolin.Android.Litr.Filter.IGlFilter {

		/// <summary>
		/// "(I[F)V" takes an int followed by a float array and returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("initInputFrameTexture", "(I[F)V", "GetInitInputFrameTexture_IarrayFHandler:Com.Solrolin.Android.Litr.Filter.IGlFrameRenderFilterInvoker, LiTr")]
		void InitInputFrameTexture (int p0, float[] p1);

	}
}
