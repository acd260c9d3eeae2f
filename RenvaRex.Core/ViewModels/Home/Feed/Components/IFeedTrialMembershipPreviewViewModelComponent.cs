/*
 * Exposes a trial membership preview list item, built by BuildTrialPreview, and a command to show
 * its details.
 */
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public interface IFeedTrialMembershipPreviewViewModelComponent
{
    TrialMembershipPreviewListItem TrialMembershipPreviewListItem { get; }
    void BuildTrialPreview();

    IMvxCommand ShowDetailsCommand { get; }
}
