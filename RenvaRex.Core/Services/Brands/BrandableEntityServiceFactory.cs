/*
 * Maps an entity type to the service that manages brands for that kind of entity. Callers then
 * work through IBrandableEntityService without knowing which concrete service they hold.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services.FAPages;
using System;
namespace RenvaRex.Core.Services.Brands
{
    public class BrandableEntityServiceFactory : IBrandableEntityServiceFactory
    {
        IUserService _userService;
        IFAPagesService _pagesService;

        public BrandableEntityServiceFactory(IUserService userService, IFAPagesService pagesService)
        {
            _userService = userService;
            _pagesService = pagesService;
        }

        /// <summary>
        /// Only User and Page are mapped, and any other value throws ArgumentException naming it.
        /// The injected instances are returned, so repeated calls for one type give the same
        /// object.
        /// </summary>
        public IBrandableEntityService Create(EntityType entityType)
        {
            return entityType switch
            {
                EntityType.User => _userService,
                EntityType.Page => _pagesService,
                _ => throw new ArgumentException($"Entity type {entityType} is not supported")
            };
        }
    }
}
