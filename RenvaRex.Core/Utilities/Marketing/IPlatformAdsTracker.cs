/*
 * Contract with two synchronous notifications, for entity visibility and an Ad impression, and one
 * awaitable main-action click call.
 */
using RenvaRex.Core.Models.Marketing;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IPlatformAdsTracker
    {
        void EntityBecameVisible(IExternalAdTrackableEntity entity);
        Task MainActionClickedAsync(IExternalAdTrackableEntity entity);
        void GAMSdkRecordedImpression(Ad ad);
    }
}
