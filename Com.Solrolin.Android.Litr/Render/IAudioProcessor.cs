/*
 * Declares a Java-backed interface with one void call taking two codec Frame objects, sourceFrame
 * and targetFrame, plus a Release method, each tied by its attribute to a Java name and JNI
 * signature.
 */
using System;
using Android.Runtime;
namespace Com.Solrolin.Android.Litr.Render {
	[global::Android.Runtime.RegisterAttribute ("com/solrolin/android/litr/render/AudioProcessor", "", "Com.Solrolin.Android.Litr.Render.IAudioProcessorInvoker")]
	public interface IAudioProcessor : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// Both parameters have the same Frame type, so only their position separates source from
		/// target, and swapping the arguments still compiles.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("processFrame", "(Lcom/solrolin/android/litr/codec/Frame;Lcom/solrolin/android/litr/codec/Frame;)V", "GetProcessFrame_Lcom_solrolin_android_litr_codec_Frame_Lcom_solrolin_android_litr_codec_Frame_Handler:Com.Solrolin.Android.Litr.Render.IAudioProcessorInvoker, LiTr")]
		void ProcessFrame (global::Com.Solrolin.Android.Litr.Codec.Frame sourceFrame, global::Com.Solrolin.Android.Litr.Codec.Frame targetFrame);
		[global::Android.Runtime.RegisterAttribute ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.Render.IAudioProcessorInvoker, LiTr")]
		void Release ();
	}
}
