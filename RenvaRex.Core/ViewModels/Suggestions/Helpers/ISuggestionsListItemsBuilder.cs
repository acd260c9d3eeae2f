/*
 * Builds one suggestion list item from a SuggestionModel.
 */
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.ViewModels.Comments.Data;

namespace RenvaRex.Core.ViewModels.Suggestions.Helpers;

public interface ISuggestionsListItemsBuilder
{
    ISuggestionListItem BuildListItem(SuggestionModel model);
}
