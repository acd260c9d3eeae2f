/*
 * Event arguments stating whether a video became ready or stopped being ready.
 */
using System;

namespace RenvaRex.Core.Utilities.Imaging
{
	public class VideoReadyEventArgs : EventArgs
	{
		public bool IsVideoReady { get; }

		public VideoReadyEventArgs(bool isReady)
		{
			IsVideoReady = isReady;
		}
	}
}
