/*
 * Base class for the membership cancellation screens. The constructor wires the cancel and keep
 * commands to abstract handlers that each subclass implements. The cancel command also takes an
 * overridable can-execute check. When the view appears, the base class closes the whole navigation
 * group if the device has no subscription. It then runs the base appearance logic in either case.
 * Subclasses change the button labels through the protected setters, usually in their own
 * constructors.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.MyProfile.Utils;

namespace RenvaRex.Core.ViewModels.MyProfile;

public abstract class MyMembershipCancelBaseViewModel : BaseViewModel
{
    protected readonly IMyMembershipCancelService _cancelService;
    protected readonly IDeviceMembershipVipSubscriptionGetter _deviceMembershipVipSubscriptionGetter;
    protected readonly IMyMembershipEventTracking _eventTracking;

    protected MyMembershipCancelBaseViewModel
    (
        ICoreServices coreServices,
        IMyMembershipCancelService cancelService,
        IDeviceMembershipVipSubscriptionGetter deviceMembershipVipSubscriptionGetter,
        IMyMembershipEventTracking eventTracking
    ) : base(coreServices)
    {
        _cancelService = cancelService;
        _deviceMembershipVipSubscriptionGetter = deviceMembershipVipSubscriptionGetter;
        _eventTracking = eventTracking;

        // The cancel command is gated by CanExecuteCancelCommand. The keep command has no such
        // check.
        CancelMembershipCommand = new(CancelMembership, CanExecuteCancelCommand);
        KeepMembershipCommand = new(KeepMembership);

        ViewName = "Cancel Membership";
    }

    public FAMvxAsyncCommand CancelMembershipCommand { get; }
    public FAMvxAsyncCommand KeepMembershipCommand { get; set; }

    /// <summary>
    /// These defaults are set before any subclass constructor body runs, so a subclass assignment
    /// there replaces them.
    /// </summary>
    public string KeepMembershipActionText { get; protected set; } = "Keep Membership";
    public string CancelMembershipActionText { get; protected set; } = "Cancel my membership";

    public override void ViewAppeared()
    {
        ExecuteProtected(async () =>
        {
            var membership = _deviceMembershipVipSubscriptionGetter.GetSubscription();
            // With no subscription there is nothing to cancel, so the whole group of screens is
            // closed. base.ViewAppeared still runs after the await.
            if (membership == null)
            {
                await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
            }

            base.ViewAppeared();
        });
    }

    /// <summary>
    /// Returns true here, so the cancel command stays enabled unless a subclass overrides this.
    /// </summary>
    protected virtual bool CanExecuteCancelCommand() => true;

    protected abstract Task CancelMembership();
    protected abstract Task KeepMembership();
}
