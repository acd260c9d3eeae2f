/*
 * Carries an optional duration along with a notification that a native video is ready.
 */
using System;

namespace RenvaRex.Core.Utilities.Imaging;

public class NativeVideoReadyEventArgs : EventArgs
{
	public TimeSpan? Duration { get; }

	public NativeVideoReadyEventArgs(TimeSpan? duration)
	{
		Duration = duration;
	}
}
