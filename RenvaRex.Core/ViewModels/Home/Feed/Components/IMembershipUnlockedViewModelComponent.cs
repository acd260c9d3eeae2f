/*
 * Exposes a membership-unlocked list item built by BuildUnlockedItem, and an async command
 * receiving the selected MyMembershipItemViewModel.
 */
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public interface IMembershipUnlockedViewModelComponent
{
    MembershipUnlockedListItem MembershipUnlockedListItem { get; }
    void BuildUnlockedItem();

    IMvxAsyncCommand<MyMembershipItemViewModel> ItemSelectedCommand { get; }
}
