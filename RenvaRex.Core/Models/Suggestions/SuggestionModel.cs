namespace RenvaRex.Core.Models.Suggestions;

/// <summary>
/// Base of the mention suggestions returned by the suggestions search; each entity kind has its
/// own subtype.
/// </summary>
public class SuggestionModel
{
}
