/*
 * Autoplay settings valued 0, 1 and 3, each with a Description attribute text.
 */
using System.ComponentModel;

namespace RenvaRex.Core.Utilities;

public enum VideoAutoplay
{
	[Description("NeverAutoplayVideos")]
	Off = 0,

	[Description("OnWiFiOnly")]
	OnWifi = 1,

	[Description("OnWiFiAndMobileData")]
	OnWifiAndMobile = 3
}
