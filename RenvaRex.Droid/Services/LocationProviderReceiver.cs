/*
 * On each broadcast, runs the MvvmCross base handling, then publishes a ProviderChangedMessage
 * through the messenger; any exception, including a failed resolve, is swallowed.
 */
using Android.Content;
using RenvaRex.Core.Messages.Location;
using RenvaRex.Core.Services;
using MvvmCross;
using MvvmCross.Platforms.Android.Services;

namespace RenvaRex.Droid.Services
{
	public class LocationProviderReceiver : MvxBroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			try
			{
				base.OnReceive(context, intent);
				Mvx.IoCProvider.Resolve<IFAMvxMessenger>()
					?.Publish(new ProviderChangedMessage(this));
			}
			catch { }
		}
	}
}
