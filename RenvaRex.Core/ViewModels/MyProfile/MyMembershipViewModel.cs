/*
 * Builds the VIP membership screen's state once, in Initialize. It picks which subscription to
 * show, builds the VIP card from it, decides whether this device may cancel, and sets the text
 * that explains why it may not. The cancel command's CanExecute reads CanCancelMembership, and
 * that property's setter re-raises CanExecuteChanged, so the button stays disabled until
 * Initialize has run. Benefits load last, through their component, under ExecuteProtected with the
 * screen's alive token. Cancelling records a tracking event and then opens the cancel confirmation
 * screen.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.MyProfile.Components;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using RenvaRex.Core.ViewModels.MyProfile.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.MyProfile;

/// <summary>
/// A VIP member's membership screen: the membership card, the benefits and, when the membership
/// can be cancelled from this device, the way into the cancel flow. When it cannot (complimentary,
/// ambassador, or bought on another store or account) a text says why instead.
/// </summary>
public class MyMembershipViewModel : BaseViewModel
{
    private readonly IMyMembershipVipCardViewModelBuilder _vipCardBuilder;
    private readonly IAccountHandlingDisabledTextBuilder _accountHandlingDisabledTextBuilder;
    private readonly IDeviceMembershipVipSubscriptionGetter _deviceMembershipVipSubscriptionGetter;
    private readonly IMyMembershipEventTracking _eventTracking;

    private MyMembershipVipCardViewModel _vipCard;
    private string _accountHandlingDisabledText;
    private bool _canCancelMembership;

    public MyMembershipViewModel(
        ICoreServices coreServices,
        IMyMembershipBenefitsViewModelComponent benefitsComponent,
        IMyMembershipVipCardViewModelBuilder vipCardBuilder,
        IAccountHandlingDisabledTextBuilder accountHandlingDisabledTextBuilder,
        IDeviceMembershipVipSubscriptionGetter deviceMembershipVipSubscriptionGetter,
        IMyMembershipEventTracking eventTracking)
        : base(coreServices)
    {
        BenefitsComponent = benefitsComponent;
        _vipCardBuilder = vipCardBuilder;
        _accountHandlingDisabledTextBuilder = accountHandlingDisabledTextBuilder;
        _deviceMembershipVipSubscriptionGetter = deviceMembershipVipSubscriptionGetter;
        _eventTracking = eventTracking;

        // CanCancelMembership is false until Initialize sets it, so the command can't run before
        // the screen has decided.
        CancelMembershipCommand = new FAMvxAsyncCommand(CancelMembership, () => CanCancelMembership);

        ViewName = "My Membership";
        ShouldTrackScreenView = true;
        ViewNameForScreenTracking = "My Membership";
    }

    public IMyMembershipBenefitsViewModelComponent BenefitsComponent { get; }

    public MyMembershipVipCardViewModel VipCard
    {
        get => _vipCard;
        private set => SetProperty(ref _vipCard, value);
    }

    /// <summary>
    /// Empty when the membership can be handled here.
    /// </summary>
    public string AccountHandlingDisabledText
    {
        get => _accountHandlingDisabledText;
        private set
        {
            SetProperty(ref _accountHandlingDisabledText, value);
            // ShowAccountHandlingDisabledText is computed from this text and has no setter of its
            // own, so its change is raised here or bindings would keep the old visibility.
            RaisePropertyChanged(nameof(ShowAccountHandlingDisabledText));
        }
    }

    public bool ShowAccountHandlingDisabledText => !string.IsNullOrEmpty(AccountHandlingDisabledText);

    public bool CanCancelMembership
    {
        get => _canCancelMembership;
        private set
        {
            SetProperty(ref _canCancelMembership, value);
            // Bound buttons re-read CanExecute only when this event fires, so each change of the
            // flag has to raise it.
            CancelMembershipCommand.RaiseCanExecuteChanged();
        }
    }

    public IMvxAsyncCommand CancelMembershipCommand { get; }

    public override async Task Initialize()
    {
        await base.Initialize();

        var levels = MembershipService.Levels;
        // The device's store knows the subscription it can cancel; the account's subscription is
        // shown when the device has none.
        var deviceSubscription = _deviceMembershipVipSubscriptionGetter.GetSubscription();
        // Fallback order is the device subscription, then the account's subscription, then an
        // empty subscription, so the card builder is never handed null.
        var subscription = deviceSubscription ?? MembershipService.VipSubscription ?? new MembershipVipSubscription();

        VipCard = _vipCardBuilder.Create(subscription, levels);

        // Example: a device subscription on a plain paid VIP account gives true. An account whose
        // subscription is known only from the server (device returns null) gives false. So does an
        // ambassador or complimentary VIP, even with a device subscription.
        var canHandle = deviceSubscription != null && !levels.IsAmbassador && !levels.IsComplimentaryVip;
        // The builder receives the negated flag, so it is asked for a reason exactly when this
        // device cannot handle the membership.
        AccountHandlingDisabledText = _accountHandlingDisabledTextBuilder.Build(!canHandle, levels, subscription);
        // Only an explicit false for auto-renew blocks cancelling, and null counts as renewing.
        // Example: canHandle true with AutoRenewEnabled false gives false, while null or true
        // gives true.
        CanCancelMembership = canHandle && deviceSubscription.AutoRenewEnabled != false;

        // Benefits load after the card and flags are set, so a benefits failure, which
        // ExecuteProtected handles, leaves the membership part already filled in.
        await ExecuteProtected(() => BenefitsComponent.InitializeAsync(AliveToken));
    }

    private Task CancelMembership()
    {
        return ExecuteProtected(async () =>
        {
            // The event is tracked before navigating, so it is recorded even if the navigation
            // fails.
            _eventTracking.TrackVipMembershipCancelInitiated();
            await NavigationService.Navigate<MyMembershipCancelConfirmationViewModel>();
        });
    }
}
