/*
 * Writes messages to the Android system log at error, info or warning level, under the caller's
 * tag.
 */
using RenvaRex.Core.Services;
namespace RenvaRex.Droid.Services
{
	public class NativeLogging : INativeLogging
	{
		public void NativeError(string tag, string message)
		{
			Android.Util.Log.Error(tag, message);
		}

		public void NativeInfo(string tag, string message)
		{
			Android.Util.Log.Info(tag, message);
		}


		public void NativeWarning(string tag, string message)
		{
			Android.Util.Log.Warn(tag, message);
		}
	}
}
