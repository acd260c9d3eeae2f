/*
 * Tracks VIP membership view and cancel-flow events. Cancel completion takes optional reason texts
 * that default to null.
 */
namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public interface IMyMembershipEventTracking
{
    void TrackVipMembershipView();
    void TrackVipMembershipCancelInitiated();
    void TrackVipMembershipDiscountOfferShown();
    void TrackVipMembershipDiscountOfferAccepted();
    void TrackVipMembershipDiscountOfferDeclined();
    void TrackVipMembershipCancelCompleted(string reasonText = null, string reasonOtherText = null);
}
