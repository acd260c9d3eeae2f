/*
 * Describes a post image list item with an entity type, a staff-pick flag and optional text.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;

namespace RenvaRex.Core.Lists.Items.Posts;
public interface IPostImageListItem : IListItem, IImageItem
{
	EntityType Type { get; }
	bool StaffPicked { get; }
	public string? Text { get; }
}
