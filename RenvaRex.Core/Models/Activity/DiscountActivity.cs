namespace RenvaRex.Core.Models.Activity
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;
    using RenvaRex.Core.Models.Discounts;

    /// <summary>
    /// An activity that points to a discount offer. Null flags mean unknown, not false.
    /// </summary>
    public class DiscountActivity : ActivitySummaryModel, IActivityUser
    {
        public string ActivityIdentityId { get; set; }
        public EntityType? ActivityIdentityType { get; set; }
        public string ActivityIdentityName { get; set; }
        public MembershipLevels ActivityIdentityAccountLevel { get; set; }
        public string DiscountId { get; set; }
        public OfferType DiscountOfferType { get; set; }
        public bool? DiscountHasExpired { get; set; }
        public bool? DiscountHasAvailableCoupons { get; set; }
    }
}
