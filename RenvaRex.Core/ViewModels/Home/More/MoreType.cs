namespace RenvaRex.Core.ViewModels.Home.More;

/// <summary>
/// Kind of entry in the More menu.
/// </summary>
public enum MoreType
{
    Forecast,
    FishingReports,
    Waypoints,
    Favorites,
    Discover,
    RecordsIGFA,
    Records,
    Preferences,
    Account
}
