/*
 * Copies text to the system clipboard as a plain-text clip, which replaces the clip already there.
 * Unless showMessage is false, it then shows a short toast confirming the copy.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using static Android.App.Application;

namespace RenvaRex.Droid.Services
{
	public class ClipboardService : IClipboardService
	{
		public void AddToClipboard(string text, bool showMessage = true)
		{
			ClipboardManager clipboard = (ClipboardManager)Application.Context.GetSystemService(Android.Content.Context.ClipboardService);
			ClipData clip = ClipData.NewPlainText("renvarex clipboard", text);
			clipboard.PrimaryClip = clip;

			if (showMessage)
			{
				Toast.MakeText(Application.Context, Strings.Common_AddedToClipboard, ToastLength.Short).Show();
			}
		}
	}
}
