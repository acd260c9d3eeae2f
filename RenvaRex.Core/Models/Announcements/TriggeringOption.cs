/*
 * Numbers the triggering options: zero for session start, the 100s for opening screens, and 201
 * for logging a catch.
 */
namespace RenvaRex.Core.Models.Announcements
{
	public enum TriggeringOption
	{
		SessionStart = 0, // default
		OpenMap = 100,
		OpenForecast = 101,
		OpenAnyFeed = 102,
		OpenLocalFeed = 103,
		OpenGlobalFeed = 104,
		OpenFollowingFeed = 105,
		OpenMoreMenu = 106,
		LogCatch = 201
	}
}
