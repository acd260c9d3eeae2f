/*
 * Android-specific marketing tracker that passes its log, analytics, beep, preferences and Braze
 * services straight to the shared core tracker and adds no behaviour of its own.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Sound;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Droid.Utilities.Marketing;

public class MarketingTracker : MarketingTrackerCore
{
	public MarketingTracker(ILog log, IAnalyticsService analyticsService, IBeep beep, IPreferences preferences, IBrazeService brazeService) 
		: base(log, analyticsService, beep, preferences, brazeService)
	{
	}
}
