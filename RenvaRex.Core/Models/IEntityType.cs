/*
 * Any model that reports which EntityType it belongs to.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Enums;

    public interface IEntityType
    {
        EntityType Type { get; }
    }
}
