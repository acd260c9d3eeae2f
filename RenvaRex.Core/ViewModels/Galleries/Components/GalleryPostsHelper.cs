using System.Globalization;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Galleries;
using RenvaRex.Core.Models.Galleries;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Galleries.Components
{
	/// <summary>
	/// The texts of an entity's gallery: the tab name of each post type, the names the tabs and
	/// their container are tracked under, and the section header a post falls under for a grouping.
	/// </summary>
	public class GalleryPostsHelper : IGalleryPostsHelper
	{
		/// <summary>
		/// Date: month and year; Location: the place (Unknown when none); Alphabetic: the first letter
		/// of the name; Type: the post type's name. Other groupings, and posts that are not gallery
		/// posts, have no sections.
		/// </summary>
		public string GetSectionHeader(EntityType entityType, ISortableModel post, EntityGroupBy postsGroupBy)
		{
			if (post is not PostGalleryModel galleryPost)
			{
				return null;
			}

			return postsGroupBy switch
			{
				EntityGroupBy.Date => galleryPost.Date.ToDateTimeLocal()?.ToString("MMMM yyyy", CultureInfo.CurrentCulture),
				EntityGroupBy.Location => string.IsNullOrEmpty(galleryPost.LocationName) ? Strings.Unknown : galleryPost.LocationName,
				EntityGroupBy.Alphabetic => string.IsNullOrEmpty(galleryPost.Name) ? "#" : galleryPost.Name.Substring(0, 1).ToUpperInvariant(),
				EntityGroupBy.Type => GetPostTypeName(entityType),
				_ => null
			};
		}

		public string GetTabViewName(EntityGroupBy groupBy) => groupBy switch
		{
			EntityGroupBy.Date => Strings.SortByDate,
			EntityGroupBy.Alphabetic => Strings.SortByName,
			EntityGroupBy.Type => Strings.SortByType,
			EntityGroupBy.Closest => Strings.SortByDistance,
			EntityGroupBy.FishSpecies => Strings.Species,
			_ => groupBy.ToString()
		};

		/// <summary>
		/// "Angler Profile - Catches", as the detail screens name their gallery tabs.
		/// </summary>
		public string GetContainerViewName(EntityType postType, string mainName) => $"{mainName} - {GetPostTypeName(postType)}";

		public string GetPostTypeName(EntityType postType) => postType switch
		{
			EntityType.Catch => Strings.Catches,
			EntityType.Location => Strings.FishingSpots,
			EntityType.Report => Strings.FishingReports,
			EntityType.PhotoPost => Strings.Posts,
			EntityType.Waypoint => Strings.Waypoints,
			_ => postType.Pluralize(true)
		};
	}
}
