namespace RenvaRex.Core.Models.FAPages
{
    /// <summary>
    /// One page of business page search results.
    /// </summary>
    public class FAPageSearchResult
    {
        public IList<FAPageSearchModel> Items { get; set; }
    }
}
