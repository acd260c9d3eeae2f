namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

/// <summary>
/// The device's VIP subscription store, readable and writable.
/// </summary>
public interface IDeviceMembershipVipSubscription : IDeviceMembershipVipSubscriptionGetter, IDeviceMembershipVipSubscriptionSetter
{
}
