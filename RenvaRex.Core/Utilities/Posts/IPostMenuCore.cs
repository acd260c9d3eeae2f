/*
 * Shows a post's menu on a context menu passed in by the caller, together with the post and its
 * settings.
 */
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Posts;

namespace RenvaRex.Core.Utilities.Posts;

public interface IPostMenuCore
{
    void ShowPostMenu(IContextMenu contextMenu, IPost post, PostMenuSettings postMenuSettings);
}
