/*
 * Sends store purchase details to the backend and returns its answer: one subscribe call each for
 * Google and Apple, an Apple offer-signature request and an Apple receipt check. Each method
 * builds its URL on BASE_ADDRESS_ANGLERAPI, posts an anonymous object as the request body through
 * the inherited _restApiService, and returns the first element of the result tuple, dropping the
 * second. The class keeps no state of its own, so the calls need no order.
 */
using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.Services.Memberships;

/// <summary>
/// REST calls that check the signed-in user's store purchases with the backend, under
/// api/account/memberships; each is sent with the user's access token.
/// </summary>
public class MembershipApiService : BaseRestApiService, IMembershipApiService
{
    public MembershipApiService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<AccessResponse> GoogleSubscribeAsync(string purchaseToken, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/memberships/google";
        // The membership type is fixed to VIP, so the caller supplies only the purchase token.
        var (response, _) = await _restApiService.Post<AccessResponse, object>(url, new { PurchaseToken = purchaseToken, MembershipType = MembershipType.VIP }, null, true, cancellationToken);
        return response;
    }

    public async Task<AccessResponse> AppleSubscribeAsync(string originalTransactionId, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/memberships/apple";
        // The Apple subscription is identified by its original transaction id, not by a receipt;
        // receipts go through AppleValidateReciptAsync.
        var (response, _) = await _restApiService.Post<AccessResponse, object>(url, new { OriginalTransactionId = originalTransactionId, MembershipType = MembershipType.VIP }, null, true, cancellationToken);
        return response;
    }

    public async Task<OfferSignature> SignOfferAsync(string offerId, string productId, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/memberships/apple/offer-signature";
        // The body pairs the offer id with the product id it belongs to; the backend's answer is
        // returned unchanged.
        var (signature, _) = await _restApiService.Post<OfferSignature, object>(url, new { OfferId = offerId, ProductId = productId }, null, true, cancellationToken);
        return signature;
    }

    public async Task<ReceiptCheck> AppleValidateReciptAsync(string recipt, CancellationToken cancellationToken)
    {
        var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/memberships/apple/receipt";
        // The receipt string is sent as given in the Receipt field, with no checks or encoding
        // here.
        var (check, _) = await _restApiService.Post<ReceiptCheck, object>(url, new { Receipt = recipt }, null, true, cancellationToken);
        return check;
    }
}
