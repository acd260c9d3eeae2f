using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.ViewModels.Maps.Data;

namespace RenvaRex.Core.Services;

/// <summary>
/// Builds static map images of where an entity is, for list rows and post headers.
/// </summary>
public interface IStaticMapImageUrlBuilder
{
    Media Build(MapSearchModel model);

    Media Build(Location location);

    Media Build(DiscoveryItem item);

    Media Build(PostBase post);

    /// <summary>
    /// The same map image drawn in the road map style.
    /// </summary>
    Media BuildRoadmap(Media photo);
}
