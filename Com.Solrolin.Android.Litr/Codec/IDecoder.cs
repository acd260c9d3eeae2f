/*
 * Declares the managed face of a Java decoder, with the Java name, the JNI signature, and the
 * invoker type and handler that carry calls in each direction recorded in each Register attribute.
 * The int results of DequeueInputFrame and DequeueOutputFrame have the same type as the int that
 * GetInputFrame, GetOutputFrame and ReleaseOutputFrame take. Init takes a MediaFormat and a
 * Surface, and Start, Stop and Release take no arguments. The invoker named at the type level is
 * what a Java object implementing this interface is wrapped in when it reaches managed code.
 */
using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Codec {
	[global::Android.Runtime.Register ("com/solrolin/android/litr/codec/Decoder", "", "Com.Solrolin.Android.Litr.Codec.IDecoderInvoker")]
	public interface IDecoder : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		bool IsRunning {
			// "()Z" means no arguments and a Java boolean result.
			[global::Android.Runtime.Register ("isRunning", "()Z", "GetIsRunningHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
			get;
		}

		string Name {
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
			get;
		}

		global::Android.Media.MediaFormat OutputFormat {
			[global::Android.Runtime.Register ("getOutputFormat", "()Landroid/media/MediaFormat;", "GetGetOutputFormatHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
			get;
		}

		/// <summary>
		/// "(J)I" takes a Java long and returns a Java int.
		/// </summary>
		[global::Android.Runtime.Register ("dequeueInputFrame", "(J)I", "GetDequeueInputFrame_JHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		int DequeueInputFrame (long p0);

		[global::Android.Runtime.Register ("dequeueOutputFrame", "(J)I", "GetDequeueOutputFrame_JHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		int DequeueOutputFrame (long p0);

		[global::Android.Runtime.Register ("getInputFrame", "(I)Lcom/solrolin/android/litr/codec/Frame;", "GetGetInputFrame_IHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		global::Com.Solrolin.Android.Litr.Codec.Frame GetInputFrame (int p0);

		[global::Android.Runtime.Register ("getOutputFrame", "(I)Lcom/solrolin/android/litr/codec/Frame;", "GetGetOutputFrame_IHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		global::Com.Solrolin.Android.Litr.Codec.Frame GetOutputFrame (int p0);

		/// <summary>
		/// Unlike the encoder's Init, this one also receives a Surface as its second argument.
		/// </summary>
		[global::Android.Runtime.Register ("init", "(Landroid/media/MediaFormat;Landroid/view/Surface;)V", "GetInit_Landroid_media_MediaFormat_Landroid_view_Surface_Handler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		void Init (global::Android.Media.MediaFormat p0, global::Android.Views.Surface p1);

		[global::Android.Runtime.Register ("queueInputFrame", "(Lcom/solrolin/android/litr/codec/Frame;)V", "GetQueueInputFrame_Lcom_solrolin_android_litr_codec_Frame_Handler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		void QueueInputFrame (global::Com.Solrolin.Android.Litr.Codec.Frame p0);

		[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		void Release ();

		/// <summary>
		/// "(IZ)V" takes an int and a boolean; the encoder's version takes only the int.
		/// </summary>
		[global::Android.Runtime.Register ("releaseOutputFrame", "(IZ)V", "GetReleaseOutputFrame_IZHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		void ReleaseOutputFrame (int p0, bool p1);

		[global::Android.Runtime.Register ("start", "()V", "GetStartHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		void Start ();

		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler:Com.Solrolin.Android.Litr.Codec.IDecoderInvoker, LiTr")]
		void Stop ();
	}
}
