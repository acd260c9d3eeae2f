/*
 * Implements IAppDiscoverability with members that do nothing. Every Index and DeleteIndex
 * overload returns an already completed task, and DeleteAll and the Record methods have empty
 * bodies, so shared code can call or await any of them on Android with no effect.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Location;
using Favorites = RenvaRex.Core.Models.Favorites;

namespace RenvaRex.Droid.Utilities;

public class AppDiscoverability : IAppDiscoverability
{
    public void DeleteAll()
    {
    }

    /// <summary>
    /// Task.FromResult(0) is a finished Task&lt;int&gt;, which can be returned as a plain Task.
    /// </summary>
    public Task DeleteIndex(string id, EntityType entityType, bool isFavorite) => Task.FromResult(0);

    public Task Index(PostBase postModel) => Task.FromResult(0);

    public Task Index(IFavoriteEntity favoriteEntity) => Task.FromResult(0);

    public Task Index(IList<Favorites.FavoriteModel> favorites) => Task.FromResult(0);

    public void RecordForecastIntent()
    {
    }

    public void RecordForecastLocationSelected(Location location)
    {
    }

    public void RecordMapInteraction()
    {
    }

    public void RecordPostCreationIntent(EntityType postType)
    {
    }
}
