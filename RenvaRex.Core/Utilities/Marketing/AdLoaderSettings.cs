namespace RenvaRex.Core.Utilities.Marketing;

/// <summary>
/// What a screen asks an ads loader for; the loader factory turns it into the platform request.
/// </summary>
public class AdLoaderSettings
{
    /// <summary>
    /// The ad units the loader requests ads from, in order of preference.
    /// </summary>
    public IReadOnlyList<string> AdUnits { get; set; } = new List<string>();
}
