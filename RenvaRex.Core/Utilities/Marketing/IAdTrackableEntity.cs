/*
 * A trackable, typed response entity with an id, title and advertiser, plus an optional
 * AdvertisementType.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdTrackableEntity : IImpressionTrackableEntity, IResponseEntity, IId, IEntityType
    {
        string Title { get; }
        string AdAdvertiser { get; }
        AdvertisementType? AdvertisementType { get; }
    }
}
