using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// An id and description placed on the map, such as the body of water of a post.
/// </summary>
public class IdDescriptionWithLocation<T> : IdDescription<T>
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
