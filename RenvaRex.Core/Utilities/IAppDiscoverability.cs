/*
 * Records post, forecast, location and map intents, indexes posts and favorites asynchronously,
 * and deletes either one index or all of them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Utilities.Location;

namespace RenvaRex.Core.Utilities
{
	public interface IAppDiscoverability
	{
		void RecordPostCreationIntent(EntityType postType);

		void RecordForecastIntent();

		/// <summary>
		/// A bare Location here would resolve to the RenvaRex.Core.Utilities.Location namespace, so
		/// the type is qualified.
		/// </summary>
		void RecordForecastLocationSelected(Models.Locations.Location location);

		void RecordMapInteraction();

		Task Index(PostBase postModel);

		Task Index(IFavoriteEntity favoriteEntity);

		Task Index(IList<FavoriteModel> favorites);

		Task DeleteIndex(string id, EntityType entityType, bool isFavorite);

		void DeleteAll();
	}
}
