/*
 * Entity with a creation date and an optional update date, both stored as long numbers.
 */
namespace RenvaRex.Core.Models
{
    public interface ICacheableEntity : IId
    {
        long CreationDate { get; }

        long? UpdateDate { get; }
    }
}
