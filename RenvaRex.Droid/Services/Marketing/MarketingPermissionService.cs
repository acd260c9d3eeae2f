/*
 * Android side of the tracking-authorization service; AuthorizeTrackingIfNeeded does nothing on
 * this platform.
 */
using Android.App;
using Android.Content;
using RenvaRex.Core.Services.Marketing;

namespace RenvaRex.Droid.Services.Marketing
{
	public class MarketingPermissionService : IMarketingPermissionService
	{
		public MarketingPermissionService()
		{
		}

		public void AuthorizeTrackingIfNeeded()
		{
			
		}
	}
}
