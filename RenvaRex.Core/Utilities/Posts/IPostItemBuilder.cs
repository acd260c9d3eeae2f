namespace RenvaRex.Core.Utilities.Posts
{
    using RenvaRex.Core.Models.Post;
    using RenvaRex.Core.Models.RichEditor;
    using RenvaRex.Core.Models.Text;

    /// <summary>
    /// Builds the texts shown with a post: its title line and the like, comment and share counts.
    /// </summary>
    public interface IPostItemBuilder
    {
        RichText BuildRichTitle(IPost model, bool isPosting = false, bool canDisplayCommunity = true);

        string BuildLikeCountText(IPost model);

        string BuildCommentsCountText(IPost model);

        string BuildSharesCountText(IPost model);
    }
}
