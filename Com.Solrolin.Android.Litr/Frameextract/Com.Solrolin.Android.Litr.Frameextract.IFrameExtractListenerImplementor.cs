/*
 * Turns listener callbacks into .NET EventHandler calls. One immutable argument class exists per
 * callback, and each holds the values that callback received. The implementor is registered under
 * a mono/ Java name, so Java code can hold it as a FrameExtractListener and call into managed
 * code. Each callback raises its handler with the stored sender, and __IsEmpty tells whether any
 * handler is still attached.
 */
using System;
using Android.Runtime;


namespace Com.Solrolin.Android.Litr.Frameextract {
	/// <summary>
	/// Holds the id and timestamp from a cancelled callback; both are read-only after construction.
	/// </summary>
	public class CancelledEventArgs : global::System.EventArgs {
		public CancelledEventArgs (string id, long timestampUs) : base ()
		{
			this.id = id;
			this.timestampUs = timestampUs;
		}

		string id;
		public string Id {
			get { return id; }
		}

		long timestampUs;
		public long TimestampUs {
			get { return timestampUs; }
		}
	}

	/// <summary>
	/// Adds the Throwable passed to the error callback as Cause.
	/// </summary>
	public class ErrorEventArgs : global::System.EventArgs {
		public ErrorEventArgs (string id, long timestampUs, Java.Lang.Throwable cause) : base ()
		{
			this.id = id;
			this.timestampUs = timestampUs;
			this.cause = cause;
		}

		string id;
		public string Id {
			get { return id; }
		}

		long timestampUs;
		public long TimestampUs {
			get { return timestampUs; }
		}

		Java.Lang.Throwable cause;
		public Java.Lang.Throwable Cause {
			get { return cause; }
		}
	}

	/// <summary>
	/// Adds the Bitmap passed to the extracted callback.
	/// </summary>
	public class ExtractedEventArgs : global::System.EventArgs {
		public ExtractedEventArgs (string id, long timestampUs, global::Android.Graphics.Bitmap bitmap) : base ()
		{
			this.id = id;
			this.timestampUs = timestampUs;
			this.bitmap = bitmap;
		}

		string id;
		public string Id {
			get { return id; }
		}

		long timestampUs;
		public long TimestampUs {
			get { return timestampUs; }
		}

		global::Android.Graphics.Bitmap bitmap;
		public global::Android.Graphics.Bitmap Bitmap {
			get { return bitmap; }
		}
	}

	public class StartedEventArgs : global::System.EventArgs {
		public StartedEventArgs (string id, long timestampUs) : base ()
		{
			this.id = id;
			this.timestampUs = timestampUs;
		}

		string id;
		public string Id {
			get { return id; }
		}

		long timestampUs;
		public long TimestampUs {
			get { return timestampUs; }
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.solrolin.android.litr.frameextract']/interface[@name='FrameExtractListener']"
	[global::Android.Runtime.Register ("mono/com/solrolin/android/litr/frameextract/FrameExtractListenerImplementor")]
	internal sealed class IFrameExtractListenerImplementor : Java.Lang.Object, IFrameExtractListener {

		/// <summary>
		/// This object is passed as the sender to every handler, so subscribers never see the
		/// implementor itself as the sender.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance allocates the Java object of the mono/ class, and the base takes
		/// over its local reference. FinishCreateInstance then runs the no-argument Java
		/// constructor, and only after that is sender stored.
		/// </summary>
		public IFrameExtractListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/solrolin/android/litr/frameextract/FrameExtractListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// These are public delegate fields rather than events, so callers add handlers to them by
		/// combining delegates, and any caller can read or replace them.
		/// </summary>
		public global::System.EventHandler<CancelledEventArgs> OnCancelledHandler;
		public void OnCancelled (string id, long timestampUs)
		{
			// Copying the field to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			var __h = OnCancelledHandler;
			if (__h != null)
				__h (sender, new CancelledEventArgs (id, timestampUs));
		}

		public global::System.EventHandler<ErrorEventArgs> OnErrorHandler;
		public void OnError (string id, long timestampUs, Java.Lang.Throwable cause)
		{
			var __h = OnErrorHandler;
			if (__h != null)
				__h (sender, new ErrorEventArgs (id, timestampUs, cause));
		}

		public global::System.EventHandler<ExtractedEventArgs> OnExtractedHandler;
		public void OnExtracted (string id, long timestampUs, global::Android.Graphics.Bitmap bitmap)
		{
			var __h = OnExtractedHandler;
			if (__h != null)
				__h (sender, new ExtractedEventArgs (id, timestampUs, bitmap));
		}

		public global::System.EventHandler<StartedEventArgs> OnStartedHandler;
		public void OnStarted (string id, long timestampUs)
		{
			var __h = OnStartedHandler;
			if (__h != null)
				__h (sender, new StartedEventArgs (id, timestampUs));
		}

		/// <summary>
		/// Returns true only when all four handler fields are null. For example, if only
		/// OnErrorHandler is set, the result is false.
		/// </summary>
		internal static bool __IsEmpty (IFrameExtractListenerImplementor value)
		{
			return value.OnCancelledHandler == null && value.OnErrorHandler == null && value.OnExtractedHandler == null && value.OnStartedHandler == null;
		}
	}
}
