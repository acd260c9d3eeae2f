/*
 * A trackable response entity with an id that also records an ad's position and page.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdPlacementTrackableEntity : IImpressionTrackableEntity, IResponseEntity, IId
    {
        int AdPosition { get; }
        int AdPage { get; }
    }
}
