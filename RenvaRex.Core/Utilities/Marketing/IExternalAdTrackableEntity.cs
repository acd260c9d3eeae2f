/*
 * An ad-trackable entity that also exposes its Ad.
 */
using RenvaRex.Core.Models.Marketing;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IExternalAdTrackableEntity : IAdTrackableEntity
    {
        Ad Ad { get; }
    }
}
