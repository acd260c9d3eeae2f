using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Core.Models.Locations;

/// <summary>
/// A place or entity picked from a location search, nearby list, recent list or favourites.
/// </summary>
public interface IReadonlyEntity : IIdentifiableEntityType
{
    new string Id { get; }

    /// <summary>
    /// The entity as a map search result, the form kept in the recently used searches.
    /// </summary>
    MapSearchModel ToMapSearchModel();
}
