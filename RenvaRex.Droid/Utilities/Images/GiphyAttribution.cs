/*
 * Shows or hides one Android view through the imaging attribution interface, and does nothing when
 * built with no view.
 */
using Android.Views;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Droid.Utilities.Images;

public class GiphyAttribution : IGiphyAttribution
{
	private View _view;

	public GiphyAttribution(View view)
	{
		_view = view;
	}

	public void SetVisibility(bool display)
	{
		if (_view == null) return;

		// Gone removes the view from layout instead of leaving blank space.
		_view.Visibility = display ? ViewStates.Visible : ViewStates.Gone;
	}
}
