using System;
using System.Collections.Generic;

namespace Com.Solrolin.Android.Litr {
	/// <summary>
	/// Carries the arguments of onCompleted: the request id and the per-track statistics.
	/// </summary>
	public class CompletedEventArgs : global::System.EventArgs {
		public CompletedEventArgs (string p0, IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p1) : base ()
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}

		IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> p1;
		public IList<global::Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo> P1 {
			get { return p1; }
		}
	}
}
