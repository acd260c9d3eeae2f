namespace RenvaRex.Core.Models.UserProfile;

/// <summary>
/// An account on a social network that a user or page links to.
/// </summary>
public class SocialHandle
{
    /// <summary>
    /// The account's user name on that network, without a leading @.
    /// </summary>
    public string Username { get; set; }
}
