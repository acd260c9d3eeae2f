/*
 * Writes the VIP subscription stored for this device; it is the counterpart of the getter.
 */
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public interface IDeviceMembershipVipSubscriptionSetter
{
    void SetSubscription(MembershipVipSubscription subscription);
}
