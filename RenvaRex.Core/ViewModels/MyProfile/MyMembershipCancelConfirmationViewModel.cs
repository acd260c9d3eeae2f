/*
 * Confirmation step of membership cancellation. Initialize fills Subtitle and Footer before
 * calling the base Initialize. The text comes from the subscription's expiration date compared
 * with the current time from ITDateTime. It falls back to generic end-of-billing-period wording
 * when there is no subscription or no expiration date. Keeping the membership closes the
 * navigation group. Cancelling moves forward to MyMembershipCancelFeedbackViewModel.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.MyProfile.Utils;

namespace RenvaRex.Core.ViewModels.MyProfile;

public class MyMembershipCancelConfirmationViewModel : MyMembershipCancelBaseViewModel
{
    private readonly ITDateTime _tDateTime;

    public string Subtitle { get; set; }
    public string Footer { get; set; }

    public MyMembershipCancelConfirmationViewModel(
        ICoreServices coreServices,
        IMyMembershipCancelService cancelService,
        IDeviceMembershipVipSubscriptionGetter deviceMembershipVipSubscriptionGetter,
        ITDateTime tDateTime,
        IMyMembershipEventTracking eventTracking
    ) : base(coreServices, cancelService, deviceMembershipVipSubscriptionGetter, eventTracking)
    {
        _tDateTime = tDateTime;
        KeepMembershipActionText = "I Change My Mind, Take Me Back";
        CancelMembershipActionText = "I Still Want To Cancel";
    }

    public override Task Initialize()
    {
        var subscription = _deviceMembershipVipSubscriptionGetter.GetSubscription();
        if (subscription is not null)
        {
            if (subscription.ExpirationDate is { } expirationDateSeconds)
            {
                // The nullable result of the extension is unwrapped, so this branch expects the
                // conversion to produce a value whenever an expiration date exists.
                var date = expirationDateSeconds.ToDateTimeLocal()!.Value;

                var dateForCopy = _tDateTime.Now;

                // TimeSpan.Days truncates toward zero. For example, 2 days 23 hours gives 2. An
                // expiry already passed gives zero or a negative number.
                var daysIntervalBetweenDates = (date - dateForCopy).Days;

                string timeRemainingString;
                // Up to 30 days is shown in days. Anything longer is shown in calendar months. For
                // example, 30 days gives "30 days left" and 31 days switches to months.
                if (daysIntervalBetweenDates <= 30)
                {
                    // Zero or negative counts are raised to 1, so the copy never says "0 days
                    // left".
                    if (daysIntervalBetweenDates < 1) daysIntervalBetweenDates = 1;
                    timeRemainingString =
                        $"{daysIntervalBetweenDates} {(daysIntervalBetweenDates == 1 ? "day" : "days")} left";
                }
                else
                {
                    // Counts whole calendar months, plus one when the expiry day of month is later
                    // than today's. For example, now on the 15th of January and expiry on the 20th
                    // of March gives 0*12 + 2 + 1 = 3. Expiry on the 10th of March gives 2.
                    var monthsIntervalBetweenDates = (date.Year - dateForCopy.Year) * 12 + (date.Month - dateForCopy.Month) + (date.Day > dateForCopy.Day ? 1 : 0);
                    if (monthsIntervalBetweenDates < 1) monthsIntervalBetweenDates = 1;
                    timeRemainingString =
                        $"{monthsIntervalBetweenDates} {(monthsIntervalBetweenDates == 1 ? "month" : "months")} left";
                }

                // No culture is passed, so the month abbreviation and digits follow the current
                // culture. The day has no leading zero and the year has four digits.
                var expirationDate = date.ToString("MMM d, yyyy");

                Subtitle = $"You still have {timeRemainingString} to take advantage of your membership";
                Footer = $"If canceled, your plan will stay active until {expirationDate}. You can resubscribe anytime.";
            }
            else
            {
                // A subscription without an expiration date gets the same wording as having no
                // subscription at all.
                Subtitle =
                    "You still have until the end of the billing period to take advantage of your membership.";
                Footer =
                    "If canceled, your plan will stay active until the end of the billing period. You can resubscribe anytime.";
            }
        }
        else
        {
            Subtitle =
                "You still have until the end of the billing period to take advantage of your membership.";
            Footer =
                "If canceled, your plan will stay active until the end of the billing period. You can resubscribe anytime.";
        }

        return base.Initialize();
    }

    /// <summary>
    /// Closes the whole cancellation group instead of stepping back one screen.
    /// </summary>
    protected override Task KeepMembership()
    {
        return ExecuteProtected(async () =>
        {
            await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
        });
    }

    protected override Task CancelMembership()
    {
        return ExecuteProtected(async () =>
        {
            await NavigationService.Navigate<MyMembershipCancelFeedbackViewModel>();
        });
    }
}
