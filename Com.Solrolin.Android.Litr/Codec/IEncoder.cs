/*
 * Declares the managed face of a Java encoder and maps each member to its Java name and JNI
 * signature, with calls routed through the invoker type named in the Register attributes. It
 * shares the decoder's pattern of frame methods (dequeue, get, queue and release), in which int
 * values pass between the dequeue calls and the frame getters. Compared with the decoder, it adds
 * CreateInputSurface and SignalEndOfInputStream, Init takes only a MediaFormat, and
 * ReleaseOutputFrame takes only an int.
 */
using System;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr.Codec {
	[global::Android.Runtime.Register ("com/solrolin/android/litr/codec/Encoder", "", "Com.Solrolin.Android.Litr.Codec.IEncoderInvoker")]
	public interface IEncoder : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		bool IsRunning {
			[global::Android.Runtime.Register ("isRunning", "()Z", "GetIsRunningHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
			get;
		}

		string Name {
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
			get;
		}

		global::Android.Media.MediaFormat OutputFormat {
			[global::Android.Runtime.Register ("getOutputFormat", "()Landroid/media/MediaFormat;", "GetGetOutputFormatHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
			get;
		}

		/// <summary>
		/// "()Landroid/view/Surface;" means no arguments and an Android Surface result.
		/// </summary>
		[global::Android.Runtime.Register ("createInputSurface", "()Landroid/view/Surface;", "GetCreateInputSurfaceHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		global::Android.Views.Surface CreateInputSurface ();

		[global::Android.Runtime.Register ("dequeueInputFrame", "(J)I", "GetDequeueInputFrame_JHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		int DequeueInputFrame (long p0);

		[global::Android.Runtime.Register ("dequeueOutputFrame", "(J)I", "GetDequeueOutputFrame_JHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		int DequeueOutputFrame (long p0);

		[global::Android.Runtime.Register ("getInputFrame", "(I)Lcom/solrolin/android/litr/codec/Frame;", "GetGetInputFrame_IHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		global::Com.Solrolin.Android.Litr.Codec.Frame GetInputFrame (int p0);

		[global::Android.Runtime.Register ("getOutputFrame", "(I)Lcom/solrolin/android/litr/codec/Frame;", "GetGetOutputFrame_IHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		global::Com.Solrolin.Android.Litr.Codec.Frame GetOutputFrame (int p0);

		/// <summary>
		/// Takes only a MediaFormat, with no Surface argument as on the decoder.
		/// </summary>
		[global::Android.Runtime.Register ("init", "(Landroid/media/MediaFormat;)V", "GetInit_Landroid_media_MediaFormat_Handler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		void Init (global::Android.Media.MediaFormat p0);

		[global::Android.Runtime.Register ("queueInputFrame", "(Lcom/solrolin/android/litr/codec/Frame;)V", "GetQueueInputFrame_Lcom_solrolin_android_litr_codec_Frame_Handler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		void QueueInputFrame (global::Com.Solrolin.Android.Litr.Codec.Frame p0);

		[global::Android.Runtime.Register ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		void Release ();

		/// <summary>
		/// "(I)V" takes just an int, with no boolean as in the decoder's releaseOutputFrame.
		/// </summary>
		[global::Android.Runtime.Register ("releaseOutputFrame", "(I)V", "GetReleaseOutputFrame_IHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		void ReleaseOutputFrame (int p0);

		/// <summary>
		/// Takes no arguments and returns nothing, and the decoder interface has no such member.
		/// </summary>
		[global::Android.Runtime.Register ("signalEndOfInputStream", "()V", "GetSignalEndOfInputStreamHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		void SignalEndOfInputStream ();

		[global::Android.Runtime.Register ("start", "()V", "GetStartHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		void Start ();

		[global::Android.Runtime.Register ("stop", "()V", "GetStopHandler:Com.Solrolin.Android.Litr.Codec.IEncoderInvoker, LiTr")]
		void Stop ();
	}
}
