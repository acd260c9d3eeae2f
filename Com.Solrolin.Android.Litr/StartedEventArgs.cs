using System;
using System.Collections.Generic;

namespace Com.Solrolin.Android.Litr {
	/// <summary>
	/// Carries the argument of onStarted: the request id.
	/// </summary>
	public class StartedEventArgs : global::System.EventArgs {
		public StartedEventArgs (string p0) : base ()
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	}
}
