using System;
using System.Collections.Generic;

namespace Com.Solrolin.Android.Litr {
	/// <summary>
	/// Carries the arguments of onError: the request id, the cause and the per-track statistics.
	/// </summary>
	public class ErrorEventArgs : global::System.EventArgs {
		public ErrorEventArgs (string p0, global::Java.Lang.Throwable p1, IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p2) : base ()
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}

		global::Java.Lang.Throwable p1;
		public global::Java.Lang.Throwable P1 {
			get { return p1; }
		}

		IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p2;
		public IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> P2 {
			get { return p2; }
		}
	}
}
