/*
 * Creates the VIP membership card view model from a subscription and the membership levels.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.ViewModels.MyProfile.Data;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public interface IMyMembershipVipCardViewModelBuilder
{
    MyMembershipVipCardViewModel Create(MembershipVipSubscription subscription, MembershipLevels levels);
}
