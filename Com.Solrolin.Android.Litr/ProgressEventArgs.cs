using System;
using System.Collections.Generic;

namespace Com.Solrolin.Android.Litr {
	/// <summary>
	/// Carries the arguments of onProgress: the request id and the progress from 0 to 1.
	/// </summary>
	public class ProgressEventArgs : global::System.EventArgs {
		public ProgressEventArgs (string p0, float p1) : base ()
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}

		float p1;
		public float P1 {
			get { return p1; }
		}
	}
}
