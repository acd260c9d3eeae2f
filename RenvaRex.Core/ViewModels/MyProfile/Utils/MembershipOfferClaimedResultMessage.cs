/*
 * A messenger message that reports a claimed membership offer by carrying its purchase token,
 * which is set only through the constructor.
 */
using RenvaRex.Core.Models.Monetization;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public class MembershipOfferClaimedResultMessage : MvxMessage
{
    public string PurchaseToken { get; private set; }
    public MembershipOfferClaimedResultMessage(string purchaseToken, object sender) : base(sender)
    {
        PurchaseToken = purchaseToken;
    }
}
