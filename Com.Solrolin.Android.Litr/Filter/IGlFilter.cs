/*
 * Declares a Java filter with Init, Apply, Release and SetVpMatrix, each mapped to its Java method
 * and signature, and reached from managed code through the named invoker type.
 */
using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Filter {
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/GlFilter", "", "Com.Solrolin.Android.Litr.Filter.IGlFilterInvoker")]
	public interface IGlFilter : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// "(J)V" takes a single Java long and returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(J)V", "GetApply_JHandler:Com.Solrolin.Android.Litr.Filter.IGlFilterInvoker, LiTr")]
		void Apply (long p0);

		[global::Android.Runtime.Register ("init", "()V", "GetInitHandler:Com.Solrolin.Android.Litr.Filter.IGlFilterInvoker, LiTr")]
		void Init ();

		[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.Filter.IGlFilterInvoker, LiTr")]
		void Release ();

		/// <summary>
		/// "([FI)V" takes a Java float array followed by an int.
		/// </summary>
		[global::Android.Runtime.Register ("setVpMatrix", "([FI)V", "GetSetVpMatrix_arrayFIHandler:Com.Solrolin.Android.Litr.Filter.IGlFilterInvoker, LiTr")]
		void SetVpMatrix (float[] p0, int p1);
	}
}
