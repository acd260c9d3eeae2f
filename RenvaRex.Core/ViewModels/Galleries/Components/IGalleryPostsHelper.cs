/*
 * Declares text lookups for galleries: a section header from entity type, post and grouping, plus
 * tab, container and post-type display names.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Galleries;

namespace RenvaRex.Core.ViewModels.Galleries.Components
{
	public interface IGalleryPostsHelper
	{
		string GetSectionHeader(EntityType entityType, ISortableModel post, EntityGroupBy postsGroupBy);

		string GetTabViewName(EntityGroupBy groupBy);

		string GetContainerViewName(EntityType postType, string mainName);

		string GetPostTypeName(EntityType postType);
	}
}
