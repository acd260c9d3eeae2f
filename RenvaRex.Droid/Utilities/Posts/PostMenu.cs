/*
 * Android post menu that builds on the pop-up context menu, while the shared menu core decides
 * what the menu shows.
 */
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Droid.Controls;

namespace RenvaRex.Droid.Utilities.Posts;

public class PostMenu : PopUpContextMenu, IPostMenu
{
	private IPostMenuCore _postMenuCore;

	public PostMenu(IMvxPopUpContext popUpContext, IPostMenuCore postMenuCore, ILog log) : base(popUpContext, log)
	{
		_postMenuCore = postMenuCore;
	}

	public void Show(IPost post, PostMenuSettings postMenuSettings)
	{
		// Passes itself as the menu target, so the core fills and shows this pop-up.
		_postMenuCore.ShowPostMenu(this, post, postMenuSettings);
	}
}
