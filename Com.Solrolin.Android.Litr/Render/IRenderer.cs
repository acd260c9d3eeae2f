/*
 * Declares a Java-backed interface with two read-only properties and four void methods, each tied
 * by its attribute to a Java name and JNI signature. Several methods take two
 * android.media.MediaFormat arguments of the same type, named only p0 and p1 or p1 and p2.
 * RenderFrame takes a codec Frame together with a 64-bit long.
 */
using System;
using Android.Runtime;
namespace Com.Solrolin.Android.Litr.Render {
	[global::Android.Runtime.RegisterAttribute ("com/solrolin/android/litr/render/Renderer", "", "Com.Solrolin.Android.Litr.Render.IRendererInvoker")]
	public interface IRenderer : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The Java boolean (Z) from hasFilters maps to a C# bool, and only a getter exists.
		/// </summary>
		bool HasFilters {
			[global::Android.Runtime.RegisterAttribute ("hasFilters", "()Z", "GetHasFiltersHandler:Com.Solrolin.Android.Litr.Render.IRendererInvoker, LiTr")]
			get;
		}

		/// <summary>
		/// The getter returns an android.view.Surface, wrapped as Android.Views.Surface.
		/// </summary>
		global::Android.Views.Surface InputSurface {
			[global::Android.Runtime.RegisterAttribute ("getInputSurface", "()Landroid/view/Surface;", "GetGetInputSurfaceHandler:Com.Solrolin.Android.Litr.Render.IRendererInvoker, LiTr")]
			get;
		}

		/// <summary>
		/// p0 is a Surface and p1 and p2 are both MediaFormat, so only argument order tells the two
		/// formats apart.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("init", "(Landroid/view/Surface;Landroid/media/MediaFormat;Landroid/media/MediaFormat;)V", "GetInit_Landroid_view_Surface_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Handler:Com.Solrolin.Android.Litr.Render.IRendererInvoker, LiTr")]
		void Init (global::Android.Views.Surface p0, global::Android.Media.MediaFormat p1, global::Android.Media.MediaFormat p2);

		/// <summary>
		/// Both arguments are MediaFormat, so position alone tells p0 from p1.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("onMediaFormatChanged", "(Landroid/media/MediaFormat;Landroid/media/MediaFormat;)V", "GetOnMediaFormatChanged_Landroid_media_MediaFormat_Landroid_media_MediaFormat_Handler:Com.Solrolin.Android.Litr.Render.IRendererInvoker, LiTr")]
		void OnMediaFormatChanged (global::Android.Media.MediaFormat p0, global::Android.Media.MediaFormat p1);

		[global::Android.Runtime.RegisterAttribute ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.Render.IRendererInvoker, LiTr")]
		void Release ();

		/// <summary>
		/// p1 is a Java long (J), so C# callers pass a 64-bit value.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("renderFrame", "(Lcom/solrolin/android/litr/codec/Frame;J)V", "GetRenderFrame_Lcom_solrolin_android_litr_codec_Frame_JHandler:Com.Solrolin.Android.Litr.Render.IRendererInvoker, LiTr")]
		void RenderFrame (global::Com.Solrolin.Android.Litr.Codec.Frame p0, long p1);

	}
}
