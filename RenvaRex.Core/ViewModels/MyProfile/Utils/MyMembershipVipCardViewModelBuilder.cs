/*
 * Builds the text for the VIP membership card from a subscription, which may be null, and the
 * user's membership levels. Line1 is fixed, and every other line and badge comes from its own
 * helper. Across the helpers, ambassador and complimentary status take precedence over the
 * subscription details. An empty string or null marks a line or badge that has nothing to show.
 */
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils
{
    public class MyMembershipVipCardViewModelBuilder : IMyMembershipVipCardViewModelBuilder
    {
        public MyMembershipVipCardViewModel Create(MembershipVipSubscription subscription, MembershipLevels levels)
        {
            return new MyMembershipVipCardViewModel
            {
                Line1 = "Your current Membership",
                Line2 = BuildLine2(levels),
                Line3 = BuildLine3(subscription, levels),
                Line4 = BuildLine4(subscription, levels),
                Badge1 = BuildBadge1(subscription, levels),
                Badge2 = BuildBadge2(subscription, levels)
            };
        }

        /// <summary>
        /// Cancelled takes precedence over grace period. Ambassadors never get this badge, but
        /// complimentary members can still get one from their subscription. A null subscription
        /// gives an empty string.
        /// </summary>
        private string BuildBadge2(MembershipVipSubscription subscription, MembershipLevels levels)
        {
            if (!levels.IsAmbassador)
            {
                if (subscription?.AutoRenewEnabled == false)
                {
                    return "CANCELLED";
                }

                if (subscription?.InGracePeriod == true)
                {
                    return "GRACE PERIOD";
                }
            }

            return "";
        }

        /// <summary>
        /// FREE TRIAL is shown only to a non-ambassador whose subscription is currently in trial;
        /// every other case returns null.
        /// </summary>
        private string BuildBadge1(MembershipVipSubscription subscription, MembershipLevels levels)
        {
            if (levels.IsAmbassador)
            {
                return null;
            }

            return subscription?.InTrialPeriod == true ? "FREE TRIAL" : null;
        }

        private string BuildLine3(MembershipVipSubscription subscription, MembershipLevels levels)
        {
            // The price line appears only when the renewal is not a trial, the user is neither
            // complimentary nor ambassador, and a renewal price exists. A null subscription passes
            // the first check and stops at the price check.
            if (subscription?.RenewalIsTrialPeriod != true && !levels.IsComplimentaryVip && !levels.IsAmbassador)
            {
                if (subscription?.RenewalPrice != null)
                {
                    var period = subscription.RenewalPeriod ?? subscription.Period;
                    // The renewal period overrides the current period. Any period other than
                    // yearly or monthly gives an empty suffix, so the text ends in a bare slash.
                    var recurrence = period == AccessResponseSubscriptionPeriod.Yearly ? "YR" : period == AccessResponseSubscriptionPeriod.Monthly ? "MO" : "";
                    // Whole prices drop their decimals, so 9.00 becomes 9 with N0, while 9.5
                    // becomes 9.50 with N2. Both N formats also add culture-based group
                    // separators, as in 1,200.
                    var originalPriceString = subscription.RenewalPrice.Value % 1 == 0 ? subscription.RenewalPrice.Value.ToString("N0") : subscription.RenewalPrice.Value.ToString("N2");
                    return subscription.RenewalPrice.CurrencySymbol + originalPriceString + "/" + recurrence;
                }
            }

            return "";
        }

        private string BuildLine4(MembershipVipSubscription subscription, MembershipLevels levels)
        {
            // Formats an epoch as an abbreviated month, the day without padding, and a four-digit
            // year.
            string getFormattedDate(long date) => date.ToDateTimeLocal().Value.ToString("MMM d, yyyy");

            // The branches are checked in order: complimentary or ambassador, then a trial
            // renewal, then cancelled auto-renew, then a current trial, then the default. A user
            // who cancels during a trial therefore sees the benefits-end text, not the trial-start
            // text.
            if (levels.IsComplimentaryVip || levels.IsAmbassador)
            {
                if (levels.VipFlagExpirationDate != null)
                {
                    var expirationDate = levels.VipFlagExpirationDate.GetValueOrDefault();
                    return "Expires on " + getFormattedDate(expirationDate);
                }
                else
                {
                    return "Complimentary access";
                }
            }
            else if (subscription?.RenewalIsTrialPeriod == true)
            {
                if (subscription.RenewalDate != null)
                {
                    var renewDate = subscription.RenewalDate.GetValueOrDefault();
                    return "Free trial starting on " + getFormattedDate(renewDate);
                }
                else
                {
                    return "Free trial starting at the end of your current billing period";
                }
            }
            else if (subscription?.AutoRenewEnabled == false)
            {
                if (subscription.ExpirationDate != null)
                {
                    var expirationDate = subscription.ExpirationDate.GetValueOrDefault();
                    return "Benefits end on " + getFormattedDate(expirationDate);
                }
                else
                {
                    return "Benefits end at the end of your current billing period";
                }
            }
            else if (subscription?.InTrialPeriod == true)
            {
                if (subscription?.RenewalDate != null)
                {
                    var renewDate = subscription.RenewalDate.GetValueOrDefault();
                    return "Automatically starts on " + getFormattedDate(renewDate);
                }
                else
                {
                    return "Automatically starts at the end of your trial period";
                }
            }
            else
            {
                // This branch is also reached with a null subscription, and then shows the VIP
                // flag expiration or the complimentary fallback.
                if (subscription?.RenewalDate != null)
                {
                    var renewDate = subscription.RenewalDate.GetValueOrDefault();
                    return "Automatically renews on " + getFormattedDate(renewDate);
                }
                else if (levels.VipFlagExpirationDate != null)
                {
                    var expirationDate = levels.VipFlagExpirationDate.GetValueOrDefault();
                    return "Expires on " + getFormattedDate(expirationDate);
                }
                else
                {
                    return "Complimentary access";
                }
            }
        }

        /// <summary>
        /// Ambassadors get a title based on their level. Only ProStaff differs; every other level,
        /// including any unlisted value, reads VIP AMBASSADOR.
        /// </summary>
        private string BuildLine2(MembershipLevels levels)
        {
            if (levels.IsAmbassador)
            {
                return levels.AmbassadorLevel switch
                {
                    AmbassadorLevel.Evangelist => "VIP AMBASSADOR",
                    AmbassadorLevel.ProStaff => "VIP PROSTAFF",
                    AmbassadorLevel.Contributor => "VIP AMBASSADOR",
                    _ => "VIP AMBASSADOR"
                };
            }
            return "VIP";
        }
    }
}
