/*
 * Final screen of the cancel flow, with a fixed list of reasons of which only one can be selected
 * at a time. Picking a reason refreshes the dependent properties and the cancel command's enabled
 * state. Cancelling stores the chosen reason's title on the cancel service, plus the typed text
 * for Other only, then cancels the membership, tracks and publishes the reasons, and closes the
 * navigation group; keeping the membership only closes the group.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using RenvaRex.Core.ViewModels.MyProfile.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.MyProfile;

/// <summary>
/// Last step of cancelling: the user picks why (and may add a free text); cancelling sends the
/// reason with the cancellation, reports it and closes the flow. Cancelling stays disabled until a
/// reason is picked.
/// </summary>
public class MyMembershipCancelFeedbackViewModel : MyMembershipCancelBaseViewModel
{
    /// <summary>
    /// Id of the reason that reveals the free-text field; it must match the id of the Other entry
    /// below.
    /// </summary>
    private const string OtherReasonId = "other";

    private string _reasonOtherText;

    public MyMembershipCancelFeedbackViewModel(
        ICoreServices coreServices,
        IMyMembershipCancelService cancelService,
        IDeviceMembershipVipSubscriptionGetter deviceMembershipVipSubscriptionGetter,
        IMyMembershipEventTracking eventTracking
    ) : base(coreServices, cancelService, deviceMembershipVipSubscriptionGetter, eventTracking)
    {
        CancelMembershipActionText = "Cancel Membership";
        ReasonSelectedCommand = new FAMvxCommand<FeedbackItemViewModel>(ReasonSelected);
        Reasons = new List<FeedbackItemViewModel>
        {
            new() { Id = "price", Title = "It's too expensive" },
            new() { Id = "usage", Title = "I don't use it enough" },
            new() { Id = "features", Title = "It's missing features I need" },
            new() { Id = "issues", Title = "I had technical issues" },
            new() { Id = OtherReasonId, Title = "Other" },
        };
    }

    public IReadOnlyList<FeedbackItemViewModel> Reasons { get; }

    public IMvxCommand<FeedbackItemViewModel> ReasonSelectedCommand { get; }

    /// <summary>
    /// Derived on each read from the IsSelected flags; null until a reason is picked.
    /// </summary>
    public FeedbackItemViewModel SelectedReason => Reasons.FirstOrDefault(r => r.IsSelected);

    /// <summary>
    /// Shown (and sent) only when the "Other" reason is picked.
    /// </summary>
    public bool ShowReasonOtherText => SelectedReason?.Id == OtherReasonId;

    public string ReasonOtherText
    {
        get => _reasonOtherText;
        set => SetProperty(ref _reasonOtherText, value);
    }

    private void ReasonSelected(FeedbackItemViewModel item)
    {
        // One reason at a time.
        foreach (var reason in Reasons)
        {
            // Selecting by reference clears every other reason; an item that is not in the list
            // clears them all.
            reason.IsSelected = ReferenceEquals(reason, item);
        }

        // The derived properties and the command's state depend on the flags just changed, so
        // their changes are raised here.
        RaisePropertyChanged(nameof(Reasons));
        RaisePropertyChanged(nameof(SelectedReason));
        RaisePropertyChanged(nameof(ShowReasonOtherText));
        CancelMembershipCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Cancelling is enabled only once a reason is selected.
    /// </summary>
    protected override bool CanExecuteCancelCommand() => SelectedReason != null;

    protected override Task CancelMembership()
    {
        return ExecuteProtected(async () =>
        {
            // The reason is sent as its displayed title, not its id.
            var reasonText = SelectedReason?.Title;
            // Text typed under Other is dropped if another reason was picked afterwards.
            var reasonOtherText = ShowReasonOtherText ? ReasonOtherText : null;

            // Both values are set on the service before the cancel call, so they are in place when
            // it runs.
            _cancelService.ReasonText = reasonText;
            _cancelService.ReasonOtherText = reasonOtherText;
            await _cancelService.CancelMembershipAsync(AliveToken);

            // Tracking, the message and closing the group come after the awaited cancellation, so
            // a failure there skips all three.
            _eventTracking.TrackVipMembershipCancelCompleted(reasonText, reasonOtherText);
            Messenger.Publish(new MembershipCancelledMessage(this, reasonText, reasonOtherText));

            await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
        });
    }

    protected override Task KeepMembership()
    {
        return ExecuteProtected(async () =>
        {
            await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());
        });
    }
}
