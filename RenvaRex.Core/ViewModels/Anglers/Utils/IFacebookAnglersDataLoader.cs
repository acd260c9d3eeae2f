using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.ViewModels.Anglers.Utils;

/// <summary>
/// Finds the user's Facebook friends who use the app.
/// </summary>
public interface IFacebookAnglersDataLoader
{
    /// <summary>
    /// excludeFollowings leaves out anglers the user already follows; members of the group or page
    /// named by excludeMembersOf are left out.
    /// </summary>
    Task<IList<AnglerSummaryModel>> GetFacebookFriendsInRenvaRex(bool excludeFollowings, string excludeMembersOf, CancellationToken cancellationToken);
}
