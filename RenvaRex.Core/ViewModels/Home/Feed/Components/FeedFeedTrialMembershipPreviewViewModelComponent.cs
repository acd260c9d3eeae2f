/*
 * Builds the feed card for a VIP trial membership from the membership service's current
 * subscription and offers a command that opens the full trial preview screen. BuildTrialPreview
 * clears TrialMembershipPreviewListItem to null when there is no trial, no usable renewal date, or
 * the renewal has already passed. Otherwise it fills the item with a days-left label and a
 * progress fraction, using GetTotalTrialMinutes as the trial length. The item is a plain
 * auto-property, so callers should read it after calling BuildTrialPreview.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.MyProfile;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components
{
    public class FeedFeedTrialMembershipPreviewViewModelComponent : BaseViewModelComponent, IFeedTrialMembershipPreviewViewModelComponent
    {
        #region Commands

        /// <summary>
        /// Navigates directly to the full trial membership preview screen
        /// </summary>
        public IMvxCommand ShowDetailsCommand { get; }

        #endregion

        #region Properties

        /// <summary>
        /// The preview data containing all information needed to render the trial membership preview
        /// </summary>
        public TrialMembershipPreviewListItem TrialMembershipPreviewListItem { get; private set; }

        #endregion

        #region Constructor

        public FeedFeedTrialMembershipPreviewViewModelComponent(
            ICoreServices coreServices) : base(coreServices)
        {
            ShowDetailsCommand = new FAMvxAsyncCommand(ShowDetails);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the trial membership preview object from the current membership service state
        /// </summary>
        public void BuildTrialPreview()
        {
            var subscription = _coreServices.MembershipService.VipSubscription;

            // Comparing with true makes both a null subscription and a null or false InTrialPeriod
            // skip the card.
            if (subscription?.InTrialPeriod != true)
            {
                TrialMembershipPreviewListItem = null;
                return;
            }

            var renewalDate = subscription.RenewalDate;
            if (!renewalDate.HasValue)
            {
                TrialMembershipPreviewListItem = null;
                return;
            }

            var renewalDateTime = renewalDate.Value.ToDateTime();
            if (!renewalDateTime.HasValue)
            {
                TrialMembershipPreviewListItem = null;
                return;
            }

            // Calculate days remaining
            var now = DateTime.UtcNow;
            var timeRemaining = renewalDateTime.Value - now;

            // Only a renewal already in the past is rejected. A renewal exactly now passes, and
            // Ceiling(0) gives "0 DAYS LEFT".
            if (timeRemaining.TotalDays < 0)
            {
                TrialMembershipPreviewListItem = null;
                return;
            }

            // Partial days round up, so 2.3 days left shows "3 DAYS LEFT" and 0.2 days shows "1
            // DAY LEFT".
            var daysRemaining = (int)Math.Ceiling(timeRemaining.TotalDays);

            // Calculate total trial minutes and percentage
            var totalTrialMinutes = GetTotalTrialMinutes(subscription);
            // Despite its name, this holds the elapsed fraction of the trial, clamped to [0, 1].
            // For example, with 10080 total minutes and 2520 remaining, (10080 - 2520) / 10080 =
            // 0.75. If the remaining time exceeds the computed total, the clamp gives 0.
            var percentageRemaining = totalTrialMinutes > 0
                ? Math.Max(0f, Math.Min(1f, ((float)totalTrialMinutes - (float)timeRemaining.TotalMinutes) / totalTrialMinutes))
                : 0f;

            // Format the text
            var trialTimeLeftText = daysRemaining == 1 ? "1 DAY LEFT" : $"{daysRemaining} DAYS LEFT";

            // TrialPercentageRemaining stores 1 minus the elapsed fraction, so the 0.75 example
            // yields 0.25. Every build creates a new item with the same fixed Id.
            TrialMembershipPreviewListItem = new TrialMembershipPreviewListItem
            {
                Id = "trial_membership_preview",
                TrialTimeLeftText = trialTimeLeftText,
                TrialPercentageRemaining = 1 - percentageRemaining
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Navigates to the trial membership preview screen
        /// </summary>
        private Task ShowDetails()
        {
            return ExecuteProtected(async () =>
            {
                await _coreServices.NavigationService.Navigate<TrialMembershipPreviewViewModel>();
            });
        }

        /// <summary>
        /// Measures the trial from its start date to its renewal date in whole minutes, rounding
        /// up. For example, 7 days and 30 seconds gives 10081.
        /// </summary>
        private int GetTotalTrialMinutes(MembershipVipSubscription subscription)
        {
            if (subscription.TrialPeriodStartDate.HasValue && subscription.RenewalDate.HasValue)
            {
                var startDate = subscription.TrialPeriodStartDate.Value.ToDateTime();
                var endDate = subscription.RenewalDate.Value.ToDateTime();

                if (startDate.HasValue && endDate.HasValue)
                {
                    var trialDuration = endDate.Value - startDate.Value;
                    var totalMinutes = (int)Math.Ceiling(trialDuration.TotalMinutes);
                    // A duration of zero or less, meaning a start at or after renewal, falls
                    // through to the seven-day default. The method therefore only returns positive
                    // values.
                    if (totalMinutes > 0)
                    {
                        return totalMinutes;
                    }
                }
            }

            // Default to ~7 days if we can't calculate
            return 10080; // 7 days in minutes
        }

        #endregion
    }
}
