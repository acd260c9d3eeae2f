/*
 * The three modes of the comment editor: a new comment, a reply, or an edit.
 */
namespace RenvaRex.Core.ViewModels.Comments;

public enum EditorMode
{
	NewComment,
	Reply,
	Edit
}
