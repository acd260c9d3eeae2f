using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Core.Models.Angler
{
    /// <summary>
    /// The store subscription behind a VIP membership. Dates are epoch values; a renewal period or
    /// price, when set, is what the next renewal charges.
    /// </summary>
    public class MembershipVipSubscription
    {
        public InAppProductPlatform Platform { get; set; }
        public AccessResponseSubscriptionPeriod? Period { get; set; }
        public AccessResponseSubscriptionPeriod? RenewalPeriod { get; set; }
        public SubscriptionPrice RenewalPrice { get; set; }
        public long? RenewalDate { get; set; }
        public long? ExpirationDate { get; set; }
        public long? TrialPeriodStartDate { get; set; }
        public bool? AutoRenewEnabled { get; set; }
        public bool InTrialPeriod { get; set; }
        public bool RenewalIsTrialPeriod { get; set; }
        public bool InGracePeriod { get; set; }
    }
}
