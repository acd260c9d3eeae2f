/*
 * Carries a membership cancellation: reason texts set by the caller, an offer eligibility flag,
 * claiming the offer and cancelling.
 */
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

public interface IMyMembershipCancelService
{
    bool IsEligibleForOffer { get; }
    string ReasonText { get; set; }
    string ReasonOtherText { get; set; }
    Task CancelMembershipAsync(CancellationToken cancellationToken);
    void WarmUpProductLoad();
    Task ClaimOfferAsync();
}
