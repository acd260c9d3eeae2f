/*
 * Declares how gallery posts become list items: BuildSortableList maps a post sequence for one
 * entity type and grouping, and BuildItem maps a single post.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Lists.Items.Galleries;
using RenvaRex.Core.Models.Galleries;

namespace RenvaRex.Core.ViewModels.Galleries.Components
{
    public interface IPostGalleriesListBuilder
	{
		IEnumerable<IListItem> BuildSortableList(IEnumerable<PostGalleryModel> posts, IStateWithHeader state, EntityType postType, EntityGroupBy groupBy);

		IListItem BuildItem(PostGalleryModel post, EntityType entityType);
	}
}
