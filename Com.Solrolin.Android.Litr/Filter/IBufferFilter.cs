/*
 * Declares a Java filter that works on codec Frame objects: Init receives a MediaFormat and Apply
 * receives one Frame at a time, both routed through the invoker named in the Register attributes.
 */
using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Filter {
	[global::Android.Runtime.Register ("com/solrolin/android/litr/filter/BufferFilter", "", "Com.Solrolin.Android.Litr.Filter.IBufferFilterInvoker")]
	public interface IBufferFilter : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// "(Lcom/solrolin/android/litr/codec/Frame;)V" takes one Frame and returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("apply", "(Lcom/solrolin/android/litr/codec/Frame;)V", "GetApply_Lcom_solrolin_android_litr_codec_Frame_Handler:Com.Solrolin.Android.Litr.Filter.IBufferFilterInvoker, LiTr")]
		void Apply (global::Com.Solrolin.Android.Litr.Codec.Frame frame);

		[global::Android.Runtime.Register ("init", "(Landroid/media/MediaFormat;)V", "GetInit_Landroid_media_MediaFormat_Handler:Com.Solrolin.Android.Litr.Filter.IBufferFilterInvoker, LiTr")]
		void Init (global::Android.Media.MediaFormat mediaFormat);
	}
}
