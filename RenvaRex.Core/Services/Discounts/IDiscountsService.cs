/*
 * Contract for discounts: listing offers, optionally including redeemed ones, listing coupons,
 * redeeming one by id and fetching its details.
 */
using RenvaRex.Core.Models.Discounts;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Discounts;

public interface IDiscountsService
{
    Task<IReadOnlyList<DiscountModel>> GetOffers(bool includeRedeemed, CancellationToken cancellationToken);

    /// <summary>
    /// Overload without includeRedeemed; the default it applies is left to the implementation.
    /// </summary>
    Task<IReadOnlyList<DiscountModel>> GetOffers(CancellationToken cancellationToken);

    Task<IReadOnlyList<DiscountModel>> GetCoupon(CancellationToken cancellationToken);

    Task<DiscountModel> Redeem(string id, CancellationToken cancellationToken);

    Task<DiscountModel> GetDetails(string id, CancellationToken cancellationToken);
}
