namespace RenvaRex.Core.Models.Post;

/// <summary>
/// Whether a post's exact position is shown to others.
/// </summary>
public class LocationPrivacy
{
    public bool IsPublic { get; set; }
}
