using Android.App;

namespace RenvaRex.Droid.Utilities.Helpers
{
	public static class AppServices
	{
		/// <summary>
		/// Set from outside this class; the pickers build their dialogs on it, so it must hold a
		/// live activity first.
		/// </summary>
		public static Activity TopLevelActivity { get; set; }
	}
}
