using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.Services.Navigations;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils;

/// <summary>
/// A store subscription is cancelled in the store that sold it, so cancelling opens that store's
/// subscription page (the reason texts are reported by the cancel screens). No retention offer
/// is made: the device store holds no offer product for it.
/// </summary>
public class MyMembershipCancelService : IMyMembershipCancelService
{
    private const string GooglePlaySubscriptionsUrl = "https://play.google.com/store/account/subscriptions";
    private const string AppleSubscriptionsUrl = "https://apps.apple.com/account/subscriptions";

    private readonly IBrowserNavigationService _browserNavigationService;
    private readonly IDeviceMembershipVipSubscriptionGetter _deviceMembershipVipSubscriptionGetter;

    public MyMembershipCancelService(
        IBrowserNavigationService browserNavigationService,
        IDeviceMembershipVipSubscriptionGetter deviceMembershipVipSubscriptionGetter)
    {
        _browserNavigationService = browserNavigationService;
        _deviceMembershipVipSubscriptionGetter = deviceMembershipVipSubscriptionGetter;
    }

    public bool IsEligibleForOffer => false;

    public string ReasonText { get; set; }

    public string ReasonOtherText { get; set; }

    public Task CancelMembershipAsync(CancellationToken cancellationToken)
    {
        var platform = _deviceMembershipVipSubscriptionGetter.GetSubscription()?.Platform;
        var url = platform == InAppProductPlatform.Apple ? AppleSubscriptionsUrl : GooglePlaySubscriptionsUrl;
        return _browserNavigationService.Navigate(url, forceExternalBrowser: true);
    }

    public void WarmUpProductLoad()
    {
    }

    public Task ClaimOfferAsync() => Task.CompletedTask;
}
