/*
 * Marks a comment list item as either a comment or a reply.
 */
namespace RenvaRex.Core.ViewModels.Comments.Utils;

public enum CommentListItemType
{
	Comment,
	Reply
}
