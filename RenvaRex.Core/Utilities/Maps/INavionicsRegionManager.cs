/*
 * Tries to activate a region from a contours-layer flag and returns an integer, and syncs the
 * region from a server. Both calls take a CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Maps
{
    public interface INavionicsRegionManager
    {
        Task<int> TryActivateRegion(bool isNavionicsContoursLayerSelected, CancellationToken cancellationToken);
        Task SyncNavionicsRegionFromServer(CancellationToken cancellationToken);
    }
}
