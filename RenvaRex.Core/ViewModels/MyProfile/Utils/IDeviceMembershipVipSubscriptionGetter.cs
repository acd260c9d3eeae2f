/*
 * Reads the VIP subscription stored for this device.
 */
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public interface IDeviceMembershipVipSubscriptionGetter
{
    MembershipVipSubscription GetSubscription();
}
