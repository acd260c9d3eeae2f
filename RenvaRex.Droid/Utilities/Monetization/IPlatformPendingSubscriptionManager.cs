/*
 * Acknowledges any pending subscriptions and disposes the manager, both asynchronously.
 */
using System.Threading.Tasks;

namespace RenvaRex.Droid.Utilities.Monetization
{
    public interface IPlatformPendingSubscriptionManager
    {
        Task AcknowlgePendingSubscriptionsIfAny();

        Task DisposeAsync();
    }
}
