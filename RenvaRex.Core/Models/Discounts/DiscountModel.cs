using RenvaRex.Core.Models.Brands;

namespace RenvaRex.Core.Models.Discounts
{
    /// <summary>
    /// A discount offer or coupon from a brand. ExpirationDate is in epoch seconds; a null
    /// RemainingCount means the offer is not limited.
    /// </summary>
    public class DiscountModel
    {
        public string DiscountId { get; set; }
        public string Title { get; set; }
        public BrandSearchItem Brand { get; set; }
        public OfferType OfferType { get; set; }
        public long? ExpirationDate { get; set; }
        public int? RemainingCount { get; set; }
    }
}
