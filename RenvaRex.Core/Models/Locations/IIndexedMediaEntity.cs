/*
 * Exposes an entity's media position as the int MediaIndex.
 */
namespace RenvaRex.Core.Models.Locations;

public interface IIndexedMediaEntity
{
    int MediaIndex { get; }
}
