/*
 * Single-method contract taking interstitial settings, a nullable context entity type and a
 * cancellation token.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using System.Threading;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IInterstitialAdsService
    {
        void Display(InterstitialSettings settings, EntityType? contextEntityType, CancellationToken aliveToken);
    }
}
