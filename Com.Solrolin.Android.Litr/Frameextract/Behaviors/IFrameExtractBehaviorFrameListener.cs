/*
 * Declares the callback interface whose instance is passed as the listener to
 * IFrameExtractBehavior.Extract. It has one method that receives an Android Bitmap and one that
 * receives nothing, and both return void.
 */
using System;
using Android.Runtime;
namespace Com.Solrolin.Android.Litr.Frameextract.Behaviors {
	[global::Android.Runtime.RegisterAttribute ("com/solrolin/android/litr/frameextract/behaviors/FrameExtractBehaviorFrameListener", "", "Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehaviorFrameListenerInvoker")]
	public interface IFrameExtractBehaviorFrameListener : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// The connector string names the invoker handler that turns Java calls into managed calls,
		/// so a C# class that implements this interface can receive onFrameExtracted from Java.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("onFrameExtracted", "(Landroid/graphics/Bitmap;)V", "GetOnFrameExtracted_Landroid_graphics_Bitmap_Handler:Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehaviorFrameListenerInvoker, LiTr")]
		void OnFrameExtracted (global::Android.Graphics.Bitmap bitmap);
		/// <summary>
		/// The signature is ()V, so a failure carries no detail to the listener.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("onFrameFailed", "()V", "GetOnFrameFailedHandler:Com.Solrolin.Android.Litr.Frameextract.Behaviors.IFrameExtractBehaviorFrameListenerInvoker, LiTr")]
		void OnFrameFailed ();
	}
}
