/*
 * Decides whether the feed shows a card of VIP benefits and builds it from the first three VIP
 * features. The decision depends on stored per-day settings, which are cleared when VIP is off and
 * gain one date for each distinct day the check passes.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.MyProfile.Components;
using RenvaRex.Core.ViewModels.MyProfile.Data;
using MvvmCross.Commands;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public class MembershipUnlockedViewModelComponent : IMembershipUnlockedViewModelComponent
{
    /// <summary>
    /// Checked before today is registered, so the card can appear on at most eight distinct days.
    /// </summary>
    private static readonly int MAX_DISPLAY_DAYS = 7;
    private readonly IMyMembershipBenefitsViewModelComponent _benefitsViewModelComponent;
    private readonly IPreferences _preferences;
    private readonly IMembershipLevelService _membershipLevelService;

    public MembershipUnlockedViewModelComponent(
        IMyMembershipBenefitsViewModelComponent benefitsViewModelComponent,
        IPreferences preferences,
        IMembershipLevelService membershipLevelService)
    {
        _benefitsViewModelComponent = benefitsViewModelComponent;
        _preferences = preferences;
        _membershipLevelService = membershipLevelService;
    }

    public IMvxAsyncCommand<MyMembershipItemViewModel> ItemSelectedCommand => _benefitsViewModelComponent.VipFeatureItemSelectedCommand;
    public MembershipUnlockedListItem MembershipUnlockedListItem { get; private set; }

    public void BuildUnlockedItem()
    {
        // Null when the card is not allowed; otherwise it holds at most three VIP features, or
        // fewer if the source has fewer.
        MembershipUnlockedListItem = CanBuildCard() ? new MembershipUnlockedListItem
        {
            Id = "feed_membership_unlocked_id",
            Items = new FAObservableCollection<MyMembershipItemViewModel>(_benefitsViewModelComponent.VipFeatures.Take(3))
        } : null;
    }

    private bool CanBuildCard()
    {
        var unlockedSettings = _preferences.FeedVipUnlockedSettings;

        // Writes the settings back through the preference setter; it is called only when Reset or
        // RegisterToday reports a change.
        void Save() => _preferences.FeedVipUnlockedSettings = unlockedSettings;

        //Reset settings
        if (!_membershipLevelService.IsEnabled(MembershipType.VIP))
        {
            if (unlockedSettings.Reset())
            {
                Save();
            }

            return false;
        }

        //Too many days
        if (unlockedSettings.DaysCount > MAX_DISPLAY_DAYS)
        {
            // For example, with seven days stored, the first call on a new day passes and stores
            // an eighth; every later call, same day included, returns here.
            return false;
        }

        if (unlockedSettings.RegisterToday())
        {
            Save();
        }

        return true;
    }
}
