/*
 * Works out angler profile display state from whether the profile is the user's own and whether it
 * is blocked: the main action texts, whether that action counts as executed, and which pages show.
 * It also builds a read-only profile from the user's own profile.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Utilities.Tabs;

namespace RenvaRex.Core.ViewModels.Anglers.Utils;

public interface IAnglerProfileHelper
{
    string GetMainActionNotExecutedText(bool isSelf, bool isBlocked);
    string GetMainActionExecutedText(bool isSelf, bool isBlocked);
    bool IsMainActionExecuted(bool isSelf, bool isBlocked, bool isFollowing);
    
    /// <summary>
    /// Picks the visible pages out of the given ones; IsPageVisible checks one page by its tag.
    /// </summary>
    IEnumerable<Page> GetVisiblePages(bool isSelf, AnglerDetailModel anglerProfile, IList<Page> allPages);
    IReadonlyAnglerDetailModel CreatAnglerProfile(UserProfileModel myProfile);
    bool IsPageVisible(string tag, bool isSelf, AnglerDetailModel anglerProfile);
}
