/*
 * A context menu that can be shown for a post with given menu settings.
 */
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Utilities.Posts;

public interface IPostMenu : RenvaRex.Core.Services.IContextMenu
{
    void Show(IPost post, PostMenuSettings postMenuSettings);
}
