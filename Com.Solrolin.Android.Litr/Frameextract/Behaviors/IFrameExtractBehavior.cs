/*
 * Declares the C# view of a Java interface with two methods, so C# code can call a Java object
 * that implements it or hand Java its own implementation. Extract takes a parameters object and a
 * listener of the sibling listener type and returns a Java boolean, while Release takes nothing.
 */
using System;
using Android.Runtime;
namespace Com.Solrolin.Android.Litr.Frameextract.Behaviors {
	/// <summary>
	/// The first argument is the JNI type name the binding matches, and the third names the invoker
	/// class used to wrap a Java object that implements this interface.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/solrolin/android/litr/frameextract/behaviors/FrameExtractBehavior", "", "Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehaviorInvoker")]
	public interface IFrameExtractBehavior : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// The signature string (parameters, listener)Z fixes both Java argument types and the
		/// boolean return, and it must stay in step with the C# parameter types.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("extract", "(Lcom/solrolin/android/litr/frameextract/FrameExtractParameters;Lcom/solrolin/android/litr/frameextract/behaviors/FrameExtractBehaviorFrameListener;)Z", "GetExtract_Lcom_solrolin_android_litr_frameextract_FrameExtractParameters_Lcom_solrolin_android_litr_frameextract_behaviors_FrameExtractBehaviorFrameListener_Handler:Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehaviorInvoker, LiTr")]
		bool Extract (global::Com.Solrolin.Android.Litr.Frameextract.FrameExtractParameters @params, global::Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehaviorFrameListener listener);
		[global::Android.Runtime.RegisterAttribute ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehaviorInvoker, LiTr")]
		void Release ();
	}
}
