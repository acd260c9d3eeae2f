/*
 * Declares the Java callbacks for a transformation, each keyed by a string p0. OnStarted takes
 * only that string, and OnProgress adds a float. OnCancelled, OnCompleted and OnError also pass an
 * IList of TrackTransformationInfo, the same element type that TransformationStatsCollector.Stats
 * returns, and OnError carries a Throwable before that list. Each member maps to its Java name and
 * JNI signature.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr {
	[global::Android.Runtime.Register ("com/solrolin/android/litr/TransformationListener", "", "Com.Solrolin.Android.Litr.ITransformationListenerInvoker")]
	public interface ITransformationListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// The Java java.util.List argument is exposed here as an IList of TrackTransformationInfo.
		/// </summary>
		[global::Android.Runtime.Register ("onCancelled", "(Ljava/lang/String;Ljava/util/List;)V", "GetOnCancelled_Ljava_lang_String_Ljava_util_List_Handler:Com.Solrolin.Android.Litr.ITransformationListenerInvoker, LiTr")]
		void OnCancelled (string p0, global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p1);

		[global::Android.Runtime.Register ("onCompleted", "(Ljava/lang/String;Ljava/util/List;)V", "GetOnCompleted_Ljava_lang_String_Ljava_util_List_Handler:Com.Solrolin.Android.Litr.ITransformationListenerInvoker, LiTr")]
		void OnCompleted (string p0, global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p1);

		/// <summary>
		/// The Throwable comes second and the list third, matching the order of the JNI signature.
		/// </summary>
		[global::Android.Runtime.Register ("onError", "(Ljava/lang/String;Ljava/lang/Throwable;Ljava/util/List;)V", "GetOnError_Ljava_lang_String_Ljava_lang_Throwable_Ljava_util_List_Handler:Com.Solrolin.Android.Litr.ITransformationListenerInvoker, LiTr")]
		void OnError (string p0, global::Java.Lang.Throwable p1, global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p2);

		/// <summary>
		/// "(Ljava/lang/String;F)V" takes a string and a Java float.
		/// </summary>
		[global::Android.Runtime.Register ("onProgress", "(Ljava/lang/String;F)V", "GetOnProgress_Ljava_lang_String_FHandler:Com.Solrolin.Android.Litr.ITransformationListenerInvoker, LiTr")]
		void OnProgress (string p0, float p1);

		[global::Android.Runtime.Register ("onStarted", "(Ljava/lang/String;)V", "GetOnStarted_Ljava_lang_String_Handler:Com.Solrolin.Android.Litr.ITransformationListenerInvoker, LiTr")]
		void OnStarted (string p0);

	}
}
