using Android.App;

namespace RenvaRex.Droid.Utilities.Helpers
{
	public static class AppServices
	{
		/// <summary>
		/// The activity on top, which FALifecycleMonitorCurrentTopActivity sets as it follows the
		/// activities' lifecycle; the pickers build their dialogs on it.
		/// </summary>
		public static Activity TopLevelActivity { get; set; }
	}
}
