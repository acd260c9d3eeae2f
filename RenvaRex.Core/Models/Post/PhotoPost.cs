using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A photo post (EntityType.PhotoPost).
/// </summary>
public class PhotoPost : GenericPost
{
    public override EntityType Type { get; set; } = EntityType.PhotoPost;
}
