/*
 * Decides what an angler profile screen shows from three facts: whether the profile is the
 * viewer's own, whether the angler is blocked, and whether the viewer follows them.
 * IsMainActionExecuted picks the button state, and the two text methods supply its label for each
 * state. GetVisiblePages and IsPageVisible filter tabs by matching page tags against the profile's
 * page descriptions. CreatAnglerProfile copies the viewer's own profile into a detail model so
 * their own profile can use the same screen.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.UserProfile;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities.Tabs;
using System.Collections.Generic;
using System.Linq;

namespace RenvaRex.Core.ViewModels.Anglers.Utils;

public class AnglerProfileHelper : IAnglerProfileHelper
{
    /// <summary>
    /// Self always gets Edit. A blocked angler gets an empty label, because the executed state
    /// (Unblock) applies to them instead.
    /// </summary>
    public string GetMainActionNotExecutedText(bool isSelf, bool isBlocked)
    {
        if (isSelf)
        {
            return Strings.Edit;
        }

        if (isBlocked)
        {
            return string.Empty;
        }

        return Strings.Follow;
    }

    /// <summary>
    /// Self gets Edit, a blocked angler gets Unblock, and anyone else gets Unfollow.
    /// </summary>
    public string GetMainActionExecutedText(bool isSelf, bool isBlocked)
    {
        if (isSelf)
        {
            return Strings.Edit;
        }

        if (isBlocked)
        {
            return Strings.Unblock;
        }

        return Strings.Unfollow;
    }

    /// <summary>
    /// False for self. For others, blocked wins over following: isBlocked true gives true even when
    /// isFollowing is false. Otherwise the result equals isFollowing, so (false, false, true) gives
    /// true and the label becomes Unfollow.
    /// </summary>
    public bool IsMainActionExecuted(bool isSelf, bool isBlocked, bool isFollowing)
    {
        var result = false;

        if (!isSelf)
        {
            if (isBlocked)
            {
                result = true;
            }
            else if (isFollowing)
            {
                result = isFollowing;
            }
        }

        return result;
    }

    /// <summary>
    /// Self sees every page as a new list. Otherwise page 0 is always shown, and page 1 plus any
    /// later page whose Tag matches a page Description in the profile are shown only when not
    /// blocked. allPages must hold at least one entry, or two when not blocked.
    /// </summary>
    public IEnumerable<Page> GetVisiblePages(bool isSelf, AnglerDetailModel anglerProfile, IList<Page> allPages)
    {
        if (isSelf)
        {
            return [.. allPages];
        }

        var visiblePages = new List<Page>
        {
            allPages[0]
        };

        if (!anglerProfile.IsBlocked)
        {
            visiblePages.Add(allPages[1]);
            visiblePages.AddRange(allPages.Skip(2).Where(p => anglerProfile.Pages.Any(visiblePage => p.Tag == visiblePage.Description)));
        }

        return visiblePages;
    }

    public bool IsPageVisible(string tag, bool isSelf, AnglerDetailModel anglerProfile)
    {
        // isSelf short-circuits before Pages is read, which matters for profiles built by
        // CreatAnglerProfile.
        return isSelf || anglerProfile.Pages.Any(visiblePage => tag == visiblePage.Description);
    }

    public IReadonlyAnglerDetailModel CreatAnglerProfile(UserProfileModel myProfile)
    {
        // Follow and block flags are false because the viewer cannot follow or block themself;
        // State and Country become null when LocationInfo or its parts are missing.
        return new AnglerDetailModel
        {
            Id = myProfile.Id,
            ProfileImage = myProfile.ProfileImage,
            CoverImage = myProfile.CoverImage,
            IsFollowing = false,
            IsBlocked = false,
            FollowerCount = myProfile.FollowerCount,
            FollowingCount = myProfile.FollowingCount,
            Url = myProfile.WebsiteUrl,
            Bio = myProfile.Bio,
            BirthDate = myProfile.BirthDate,
            FirstName = myProfile.FirstName,
            LastName = myProfile.LastName,
            SkillLevel = myProfile.SkillLevel,
            Gender = myProfile.Gender,
            Address1 = myProfile.Address1,
            Address2 = myProfile.Address2,
            City = myProfile.CityName,
            State = myProfile.LocationInfo?.State?.Name,
            Country = myProfile.LocationInfo?.Country?.Name,
            UserName = myProfile.UserName,
            FacebookHandle = myProfile.FacebookHandle,
            SolroLinHandle = myProfile.SolroLinHandle,
            InstagramHandle = myProfile.InstagramHandle,
            YouTubeHandle = myProfile.YouTubeHandle,
            TwitterHandle = myProfile.TwitterHandle,
            Pages = null // When my profile is mine, we don't care about pages
        };
    }
}
