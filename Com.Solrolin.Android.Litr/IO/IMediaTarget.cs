/*
 * Declares a Java-backed output interface whose members take MediaFormat, ByteBuffer and
 * MediaCodec.BufferInfo objects, and it exposes one read-only string. Each member is tied by its
 * attribute to a Java method name and JNI signature.
 */
using System;
using Android.Runtime;
namespace Com.Solrolin.Android.Litr.IO {
	[global::Android.Runtime.RegisterAttribute ("com/solrolin/android/litr/io/MediaTarget", "", "Com.Solrolin.Android.Litr.IO.IMediaTargetInvoker")]
	public interface IMediaTarget : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The Java String returned by getOutputFilePath surfaces as a C# string, and only a getter
		/// exists.
		/// </summary>
		string OutputFilePath {
			[global::Android.Runtime.RegisterAttribute ("getOutputFilePath", "()Ljava/lang/String;", "GetGetOutputFilePathHandler:Com.Solrolin.Android.Litr.IO.IMediaTargetInvoker, LiTr")]
			get;
		}

		[global::Android.Runtime.RegisterAttribute ("addTrack", "(Landroid/media/MediaFormat;I)I", "GetAddTrack_Landroid_media_MediaFormat_IHandler:Com.Solrolin.Android.Litr.IO.IMediaTargetInvoker, LiTr")]
		int AddTrack (global::Android.Media.MediaFormat p0, int p1);

		[global::Android.Runtime.RegisterAttribute ("release", "()V", "GetReleaseHandler:Com.Solrolin.Android.Litr.IO.IMediaTargetInvoker, LiTr")]
		void Release ();

		/// <summary>
		/// MediaCodec$BufferInfo is the JNI form of the Java nested class that C# exposes as
		/// MediaCodec.BufferInfo, and p0 here is an int.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("writeSampleData", "(ILjava/nio/ByteBuffer;Landroid/media/MediaCodec$BufferInfo;)V", "GetWriteSampleData_ILjava_nio_ByteBuffer_Landroid_media_MediaCodec_BufferInfo_Handler:Com.Solrolin.Android.Litr.IO.IMediaTargetInvoker, LiTr")]
		void WriteSampleData (int p0, global::Java.Nio.ByteBuffer p1, global::Android.Media.MediaCodec.BufferInfo p2);

	}
}
