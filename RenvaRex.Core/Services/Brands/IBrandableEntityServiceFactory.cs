/*
 * Factory contract returning the brandable-entity service for a given entity type.
 */
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services.Brands;

public interface IBrandableEntityServiceFactory
{
    IBrandableEntityService Create(EntityType entityType);
}
