/*
 * Gives a read-only view of a post: a string id, the entity type, photo, description and location.
 * It also gives id and description pairs for the category (int id) and for the manufacturer and
 * product group (string ids).
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Post;

public interface IReadOnlyPostEntity
{
    string Id { get; }
    EntityType Type { get; }
    Media Photo { get; }
    string Description { get; }
    LocationInfo Location { get; }
    IdDescription<int> Category { get; }
    IdDescription<string> Manufacturer { get; }
    IdDescription<string> ProductGroup { get; }
}
