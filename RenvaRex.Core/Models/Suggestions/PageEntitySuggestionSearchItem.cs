using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Suggestions;

/// <summary>
/// A mention suggestion for a page.
/// </summary>
public class PageEntitySuggestionSearchItem : SuggestionModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public Media Photo { get; set; }

    /// <summary>
    /// The page's main service, shown in its subtitle.
    /// </summary>
    public string MainService { get; set; }
}
