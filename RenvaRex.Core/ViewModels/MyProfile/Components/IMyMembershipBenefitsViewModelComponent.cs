/*
 * Declares the component that shows membership benefits in three observable lists. Each list has a
 * settable title and its own item-selected command that receives the chosen
 * MyMembershipItemViewModel. The commands are MvvmCross async commands, so a view can bind them
 * directly. ViewAllDiscountsCommand takes no parameter, and InitializeAsync accepts a cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.MyProfile.Components;

public interface IMyMembershipBenefitsViewModelComponent
{
    FAObservableCollection<MyMembershipItemViewModel> VipFeatures { get; }
    FAObservableCollection<MyMembershipItemViewModel> MembershipDiscounts { get; }
    FAObservableCollection<MyMembershipItemViewModel> MembersOnlyClub { get; }
    public string VipFeaturesTitle { get; set; }
    public string MembershipDiscountsTitle { get; set; }
    public string MembersOnlyClubTitle { get; set; }
    IMvxAsyncCommand<MyMembershipItemViewModel> VipFeatureItemSelectedCommand { get; }
    IMvxAsyncCommand<MyMembershipItemViewModel> DiscountItemSelectedCommand { get; }
    IMvxAsyncCommand<MyMembershipItemViewModel> ExclusiveClubItemSelectedCommand { get; }
    IMvxAsyncCommand ViewAllDiscountsCommand { get; }
    Task InitializeAsync(CancellationToken cancellationToken);
}
