/*
 * Holds one MembershipVipSubscription in memory and exposes it through separate setter and getter
 * interfaces, so callers can depend on only the side they need. GetSubscription returns whatever
 * was last set, or the property default if nothing was set.
 */
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public interface IDeviceMembershipVipSubscriptionSetter
{
    void SetSubscription(MembershipVipSubscription subscription);
}
public interface IDeviceMembershipVipSubscriptionGetter
{
    MembershipVipSubscription GetSubscription();
}
public class DeviceMembershipVipSubscription : IDeviceMembershipVipSubscription, IDeviceMembershipVipSubscriptionSetter, IDeviceMembershipVipSubscriptionGetter
{
    public MembershipVipSubscription _subscription { get; set; }
    public void SetSubscription(MembershipVipSubscription subscription)
    {
        _subscription = subscription;
    }
    public MembershipVipSubscription GetSubscription()
    {
        return _subscription;
    }
}
