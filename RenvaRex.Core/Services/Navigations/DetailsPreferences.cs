namespace RenvaRex.Core.Services.Navigations;

/// <summary>
/// How a detail screen is opened: the navigation source reported to analytics and the search
/// term that led there, if any.
/// </summary>
public class DetailsPreferences
{
    /// <summary>
    /// One of the NavigationSources labels.
    /// </summary>
    public string Source { get; set; }

    public string SearchTerm { get; set; }
}
