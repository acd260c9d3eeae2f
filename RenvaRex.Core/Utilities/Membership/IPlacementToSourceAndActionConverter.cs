/*
 * Maps a membership discovery placement to a pair of source and action strings, returned as a
 * named tuple.
 */
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.Utilities.Membership;

public interface IPlacementToSourceAndActionConverter
{
    (string source, string action) Convert(MembershipDiscoveryPlacements placement);
}
