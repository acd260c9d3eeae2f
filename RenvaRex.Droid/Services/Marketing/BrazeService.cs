using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;

namespace RenvaRex.Droid.Services.Marketing
{
	/// <summary>
	/// Braze user tracking on Android; setting the user id and tracking events have no effect here.
	/// </summary>
	public class BrazeService : IBrazeService
	{
		private const string LAST_TRACKED_USER_ID = "LastTrackedUserId";

		private readonly IPreferences _preferences;
		
		public BrazeService(IPreferences preferences)
		{
			_preferences = preferences; }
		
		public void SetUserId(string userId)
		{
		}

		public void TrackEvent(string eventName, Dictionary<string, object> properties)
		{
		}
	}
}
