namespace RenvaRex.Core.Services.Memberships;

/// <summary>
/// Limits that depend on the user's membership.
/// </summary>
public class MembershipFeatureParameters
{
    /// <summary>
    /// Longest video the user may post.
    /// </summary>
    public TimeSpan MaxVideoDuration { get; set; }
}
