namespace RenvaRex.Core.ViewModels.Searches.Items;

/// <summary>
/// A row of a search result list: a result, a header, a recent term or a loading row.
/// </summary>
public interface ISearchResultItem
{
}
