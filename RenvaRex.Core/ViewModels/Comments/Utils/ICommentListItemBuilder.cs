/*
 * Makes and updates comment list items. It creates a comment model from a post id, id, rich text,
 * optional media and optional parent. It builds items from a model or from content, with or
 * without replies, and updates block state, post context, deleted state, and author and content.
 */
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

public interface ICommentListItemBuilder
{
    CommentModel CreateModel(
        string postId,
        string id,
        RichText richText,
        List<Media>? medias,
        string? parentId);

    /// <summary>
    /// Returns a sequence, so one comment model can yield several list items.
    /// </summary>
    IEnumerable<CommentListItem> BuildItemWithReplies(CommentModel comment);
    CommentListItem BuildItem(CommentModel comment, string? parentId);
    CommentListItem BuildItem(CommentContent content, string? parentId);
    void UpdateBlockState(CommentListItem item, CommentModel comment, bool isBlocked);
    void UpdateContext(
        CommentListContext commentListContext,
        RichText postDescription,
        FAEntity postAuthor,
        long postCreationDate);
    void UpdateAsDeleted(CommentListItem comment);
    void UpdateAuthorAndContent(CommentListItem listItem, CommentModel comment);
}
