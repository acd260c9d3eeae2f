/*
 * A trackable response entity with an id and a settable campaign id.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface ICampaignImpressionTrackableEntity : IImpressionTrackableEntity, IResponseEntity, IId
    {
        string CampaignId { get; set; }
    }
}
