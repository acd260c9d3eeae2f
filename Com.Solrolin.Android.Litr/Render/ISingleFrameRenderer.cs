/*
 * Declares a Java-backed interface with one method that takes an Android Bitmap and a long and
 * returns a Bitmap.
 */
using System;
using Android.Runtime;
namespace Com.Solrolin.Android.Litr.Render {
	[global::Android.Runtime.RegisterAttribute ("com/solrolin/android/litr/render/SingleFrameRenderer", "", "Com.Solrolin.Android.Litr.Render.ISingleFrameRendererInvoker")]
	public interface ISingleFrameRenderer : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// In the signature (Landroid/graphics/Bitmap;J)Landroid/graphics/Bitmap; the J makes
		/// presentationTimeNs a 64-bit long.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("renderFrame", "(Landroid/graphics/Bitmap;J)Landroid/graphics/Bitmap;", "GetRenderFrame_Landroid_graphics_Bitmap_JHandler:Com.Solrolin.Android.Litr.Render.ISingleFrameRendererInvoker, LiTr")]
		global::Android.Graphics.Bitmap RenderFrame (global::Android.Graphics.Bitmap input, long presentationTimeNs);
	}
}
