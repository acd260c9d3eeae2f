/*
 * Adapts Java-side transformation listener callbacks into .NET events. The constructor creates the
 * matching Java peer object through JNI. Each callback reads its delegate field and, if a handler
 * is attached, calls it with the stored sender and a new event-args object that wraps the
 * callback's arguments. __IsEmpty reports whether no handlers are attached at all.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Solrolin.Android.Litr
{
	[global::Android.Runtime.Register ("mono/com/solrolin/android/litr/TransformationListenerImplementor")]
	internal sealed class ITransformationListenerImplementor : global::Java.Lang.Object, global::Com.Solrolin.Android.Litr.ITransformationListener {
		/// <summary>
		/// Passed as the first argument to every handler, so subscribers see this object rather
		/// than the adapter itself.
		/// </summary>
		object sender;

		public ITransformationListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/solrolin/android/litr/TransformationListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef)
		{
			// The Java-side construction is completed with the handle the base constructor took
			// ownership of, before sender is stored.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<CancelledEventArgs> OnCancelledHandler;
		public void OnCancelled (string p0, global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p1)
		{
			// The field is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a null invocation.
			EventHandler<CancelledEventArgs> __h = OnCancelledHandler;
			if (__h != null)
				__h (sender, new CancelledEventArgs(p0, p1));
		}

		public EventHandler<CompletedEventArgs> OnCompletedHandler;
		public void OnCompleted (string p0, global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p1)
		{
			EventHandler<CompletedEventArgs> __h = OnCompletedHandler;
			if (__h != null)
				__h (sender, new CompletedEventArgs(p0, p1));
		}

		public EventHandler<ErrorEventArgs> OnErrorHandler;
		public void OnError (string p0, global::Java.Lang.Throwable p1, global::System.Collections.Generic.IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p2)
		{
			EventHandler<ErrorEventArgs> __h = OnErrorHandler;
			if (__h != null)
				__h (sender, new ErrorEventArgs(p0, p1, p2));
		}

		public EventHandler<ProgressEventArgs> OnProgressHandler;
		public void OnProgress (string p0, float p1)
		{
			EventHandler<ProgressEventArgs> __h = OnProgressHandler;
			if (__h != null)
				__h (sender, new ProgressEventArgs(p0, p1));
		}

		public EventHandler<StartedEventArgs> OnStartedHandler;
		public void OnStarted (string p0)
		{
			EventHandler<StartedEventArgs> __h = OnStartedHandler;
			if (__h != null)
				__h (sender, new StartedEventArgs(p0));
		}
		/// <summary>
		/// Returns true only when all five handler fields are null; a single attached handler makes
		/// it false.
		/// </summary>
		internal static bool __IsEmpty (ITransformationListenerImplementor value)
		{
			return value.OnCancelledHandler == null && value.OnCompletedHandler == null && value.OnErrorHandler == null && value.OnProgressHandler == null && value.OnStartedHandler == null;
		}

	}
}
