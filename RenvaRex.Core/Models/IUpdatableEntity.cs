namespace RenvaRex.Core.Models
{
    /// <summary>
    /// The update date is null until the entity changes.
    /// </summary>
    public interface IUpdatableEntity
    {
        long? UpdateDate { get; }
    }
}
