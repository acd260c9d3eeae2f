/*
 * Holds search hits and their tag strings. TagsIds re-parses on every read and maps non-numeric
 * tags to -1, so ["2","x"] gives [2, -1].
 */
namespace RenvaRex.Core.Models.TackleGear;

public class TackleGearSearchResult
{
    public IList<TackleGearSearchResultItem> Items { get; set; } = new List<TackleGearSearchResultItem>();
    public IList<string> Tags { get; set; } = new List<string>();
    public IList<int> TagsIds => Tags.Select(i => int.TryParse(i, out int result) ? result : -1).ToList();
}
