/*
 * Contract for search suggestions in two forms: typed-entity suggestions near the current
 * coordinates returned with a pagination token, and a plain suggestion list for a typed term.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Suggestions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services;

public interface ISuggestionsService
{
    /// <summary>
    /// types restricts the entity kinds searched, and token resumes from a previous page.
    /// </summary>
    Task<(IReadOnlyList<SuggestionModel> suggestions, string paginationToken)> SearchAsync(
        string searchTerm,
        EntityType[] types,
        Coordinate currentCoordinates,
        string token,
        int numberOfItems,
        CancellationToken cancellationToken);

    /// <summary>
    /// Mention suggestions for a typed term, at most numberOfItems of them.
    /// </summary>
    Task<IEnumerable<Suggestion>> SearchAsync(string searchTerm, string token, int numberOfItems, CancellationToken cancellationToken);
}
