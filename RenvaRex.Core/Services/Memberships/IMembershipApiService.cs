/*
 * Turns store purchase data into access results: a Google purchase token or an Apple original
 * transaction id gives an AccessResponse, and offer signing and Apple receipt checks return their
 * own types.
 */
using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.Services.Memberships;

public interface IMembershipApiService
{
    Task<AccessResponse> GoogleSubscribeAsync(string purchaseToken, CancellationToken cancellationToken);

    Task<AccessResponse> AppleSubscribeAsync(string originalTransactionId, CancellationToken cancellationToken);

    Task<OfferSignature> SignOfferAsync(string offerId, string productId, CancellationToken cancellationToken);

    Task<ReceiptCheck> AppleValidateReciptAsync(string recipt, CancellationToken cancellationToken);

}

public enum MembershipType
{
    /// <summary>
    /// VIP is the only member and is set to 1, so default(MembershipType) is 0 and matches no named
    /// member.
    /// </summary>
    VIP = 1
}
