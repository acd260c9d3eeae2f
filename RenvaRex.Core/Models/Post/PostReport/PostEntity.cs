using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Post.PostReport;

/// <summary>
/// An entity named in a post (gear, species, water) that can be reviewed from it.
/// </summary>
public class PostEntity : IReadOnlyPostEntity
{
    public string Id { get; set; }
    public EntityType Type { get; set; }
    public Media Photo { get; set; }
    public string Description { get; set; }
    public LocationInfo Location { get; set; }
    public IdDescription<int> Category { get; set; }
    public IdDescription<string> Manufacturer { get; set; }
    public IdDescription<string> ProductGroup { get; set; }
}
