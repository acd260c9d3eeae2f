/*
 * Holds bindable data for a feed entry that previews a trial membership: an identifier, a
 * time-left label and a remaining fraction.
 */
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.ViewModels;
using RenvaRex.Core.ViewModels.Home.Common;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils;

public class TrialMembershipPreviewListItem : MvxNotifyPropertyChanged, IFeedItem
{
    public string Id { get; set; }
    public string TrialTimeLeftText { get; set; }
    public float TrialPercentageRemaining { get; set; }
}
