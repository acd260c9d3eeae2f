namespace RenvaRex.Core.ViewModels.GlobalSearch.Data;

/// <summary>
/// Carries the search term the user picked from the recent searches.
/// </summary>
public class GlobalSearchTermSelectedEventArgs : EventArgs
{
    public string Term { get; }

    public GlobalSearchTermSelectedEventArgs(string term)
    {
        Term = term;
    }
}
