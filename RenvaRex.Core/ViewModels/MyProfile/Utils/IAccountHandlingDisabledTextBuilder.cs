/*
 * Builds the account-handling-disabled text from a flag, the membership levels and the VIP
 * subscription.
 */
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public interface IAccountHandlingDisabledTextBuilder
{
    string Build(bool showAccountHandlingDisabledMessage, MembershipLevels levels, MembershipVipSubscription vipSubscription);
}
