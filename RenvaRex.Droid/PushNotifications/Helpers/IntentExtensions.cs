/*
 * Copies each entry of a string map into an intent as string extras. A null map adds nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace RenvaRex.Droid.PushNotifications.Helpers
{
	public static class IntentExtensions
	{
		public static void PutExtras(this Intent intent, IDictionary<string, string> data)
		{
			var keys = data?.Keys;
			foreach (var key in keys ?? Enumerable.Empty<string>())
			{
				intent.PutExtra(key, data[key]);
			}
		}
	}
}
