/*
 * Declares a Java-backed source interface that exposes six read-only properties and five methods,
 * each tied by its attribute to a Java method name and JNI signature. The properties register only
 * getters, so managed code can read these values but never set them. The method parameters keep
 * the binding's names p0 and p1, and only their types are known from the signatures: ints, a long
 * and a java.nio.ByteBuffer.
 */
using System;
using Android.Runtime;
namespace Com.Solrolin.Android.Litr.IO {
	[global::Android.Runtime.RegisterAttribute ("com/solrolin/android/litr/io/MediaSource", "", "Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker")]
	public interface IMediaSource : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Only a getter is registered, mapped to Java getOrientationHint with an int return (I).
		/// </summary>
		int OrientationHint {
			[global::Android.Runtime.RegisterAttribute ("getOrientationHint", "()I", "GetGetOrientationHintHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
			get;
		}

		int SampleFlags {
			[global::Android.Runtime.RegisterAttribute ("getSampleFlags", "()I", "GetGetSampleFlagsHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
			get;
		}

		/// <summary>
		/// The J in the signature makes this a 64-bit long, unlike the int-typed getters around it.
		/// </summary>
		long SampleTime {
			[global::Android.Runtime.RegisterAttribute ("getSampleTime", "()J", "GetGetSampleTimeHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
			get;
		}

		int SampleTrackIndex {
			[global::Android.Runtime.RegisterAttribute ("getSampleTrackIndex", "()I", "GetGetSampleTrackIndexHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
			get;
		}

		/// <summary>
		/// Like SampleTime, this is a 64-bit long (J) rather than an int.
		/// </summary>
		long Size {
			[global::Android.Runtime.RegisterAttribute ("getSize", "()J", "GetGetSizeHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
			get;
		}

		int TrackCount {
			[global::Android.Runtime.RegisterAttribute ("getTrackCount", "()I", "GetGetTrackCountHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
			get;
		}

		[global::Android.Runtime.RegisterAttribute ("advance", "()V", "GetAdvanceHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
		void Advance ();

		/// <summary>
		/// p0 is an int (I), and the result is Android.Media.MediaFormat, the C# wrapper of
		/// android.media.MediaFormat.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("getTrackFormat", "(I)Landroid/media/MediaFormat;", "GetGetTrackFormat_IHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
		global::Android.Media.MediaFormat GetTrackFormat (int p0);

		[global::Android.Runtime.RegisterAttribute ("readSampleData", "(Ljava/nio/ByteBuffer;I)I", "GetReadSampleData_Ljava_nio_ByteBuffer_IHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
		int ReadSampleData (global::Java.Nio.ByteBuffer p0, int p1);

		[global::Android.Runtime.RegisterAttribute ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
		void Release ();

		/// <summary>
		/// The signature (JI)V makes p0 a 64-bit long and p1 an int, with nothing returned.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("seekTo", "(JI)V", "GetSeekTo_JIHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
		void SeekTo (long p0, int p1);

		[global::Android.Runtime.RegisterAttribute ("selectTrack", "(I)V", "GetSelectTrack_IHandler:Com.Solrolin.Android.Litr.IO.IMediaSourceInvoker, LiTr")]
		void SelectTrack (int p0);

	}
}
