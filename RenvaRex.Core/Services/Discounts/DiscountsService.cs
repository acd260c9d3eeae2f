/*
 * Wraps the discount endpoints of the general API, building each URL from
 * HttpConstants.FA_GENERAL_API_URL and passing the caller's token through. The two list calls turn
 * a missing payload into an empty list. The single-discount calls hand back whatever the rest
 * service returned.
 */
using RenvaRex.Core.Models.Discounts;
using RenvaRex.Core.Services.Base;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Discounts;

/// <summary>
/// REST calls for the member discounts, under api/discounts: the offers, the user's coupons,
/// one discount's details and redeeming an offer.
/// </summary>
public class DiscountsService : BaseRestApiService, IDiscountsService
{
    public DiscountsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    /// <summary>
    /// The bool is written by interpolation as True or False, so includeRedeemed=false requests
    /// api/discounts/offers?includeRedeemed=False.
    /// </summary>
    public async Task<IReadOnlyList<DiscountModel>> GetOffers(bool includeRedeemed, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/discounts/offers?includeRedeemed={includeRedeemed}";
        var (offers, _) = await _restApiService.Get<List<DiscountModel>>(url, null, true, cancellationToken);

        // An empty list replaces a null payload, so callers can enumerate the result without a
        // null check.
        return offers ?? new List<DiscountModel>();
    }

    /// <summary>
    /// The offers not redeemed yet.
    /// </summary>
    public Task<IReadOnlyList<DiscountModel>> GetOffers(CancellationToken cancellationToken)
    {
        return GetOffers(false, cancellationToken);
    }

    /// <summary>
    /// The discounts the user has redeemed, as coupons.
    /// </summary>
    public async Task<IReadOnlyList<DiscountModel>> GetCoupon(CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/discounts/coupons";
        var (coupons, _) = await _restApiService.Get<List<DiscountModel>>(url, null, true, cancellationToken);

        return coupons ?? new List<DiscountModel>();
    }

    /// <summary>
    /// Unlike the list calls, there is no empty fallback: the returned model is passed on as is and
    /// may be null.
    /// </summary>
    public async Task<DiscountModel> Redeem(string id, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/discounts/{id}/redeem";
        var (discount, _) = await _restApiService.Post<DiscountModel>(url, null, true, cancellationToken);

        return discount;
    }

    public async Task<DiscountModel> GetDetails(string id, CancellationToken cancellationToken)
    {
        // The id goes into the path as given, so id 42 reads api/discounts/42; Redeem adds /redeem
        // to the same route.
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/discounts/{id}";
        var (discount, _) = await _restApiService.Get<DiscountModel>(url, null, true, cancellationToken);

        return discount;
    }
}
