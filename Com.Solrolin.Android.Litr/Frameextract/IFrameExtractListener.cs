/*
 * Declares the Java callbacks for frame extraction, each keyed by a string id and a long
 * timestampUs. OnStarted and OnCancelled carry only those two values, OnError adds a Throwable,
 * and OnExtracted adds a Bitmap. A Java implementation reaches managed code through the invoker
 * type named in the Register attributes.
 */
using Android.Graphics;
using Java.Lang;
using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Frameextract {
	[global::Android.Runtime.Register ("com/solrolin/android/litr/frameextract/FrameExtractListener", "", "Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker")]
	public interface IFrameExtractListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		[global::Android.Runtime.Register ("onCancelled", "(Ljava/lang/String;J)V", "GetOnCancelled_Ljava_lang_String_JHandler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnCancelled (string id, long timestampUs);

		/// <summary>
		/// "(Ljava/lang/String;JLjava/lang/Throwable;)V" takes the string, the long and then the
		/// Throwable, in that order.
		/// </summary>
		[global::Android.Runtime.Register ("onError", "(Ljava/lang/String;JLjava/lang/Throwable;)V", "GetOnError_Ljava_lang_String_JLjava_lang_Throwable_Handler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnError (string id, long timestampUs, global::Java.Lang.Throwable cause);

		/// <summary>
		/// The Bitmap comes last, after the id and timestampUs.
		/// </summary>
		[global::Android.Runtime.Register ("onExtracted", "(Ljava/lang/String;JLandroid/graphics/Bitmap;)V", "GetOnExtracted_Ljava_lang_String_JLandroid_graphics_Bitmap_Handler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnExtracted (string id, long timestampUs, global::Android.Graphics.Bitmap bitmap);

		[global::Android.Runtime.Register ("onStarted", "(Ljava/lang/String;J)V", "GetOnStarted_Ljava_lang_String_JHandler:Com.Solrolin.Android.Litr.Frameextract.IFrameExtractListenerInvoker, LiTr")]
		void OnStarted (string id, long timestampUs);

	}
}
