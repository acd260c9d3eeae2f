namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Enums;

    /// <summary>
    /// Anything that can open its details screen: an id plus the kind of entity it names.
    /// </summary>
    public interface IIdentifiableEntityType : IId
    {
        EntityType Type { get; }
    }
}
