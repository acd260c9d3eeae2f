/*
 * Builds a suggestion search URL from the term, the requested types and optional coordinates, then
 * fetches one page as raw JSON objects. ToSuggestionModel reads each object's type number, looks
 * it up in SuggestionTypes and deserializes the object into the matching class; objects with
 * unknown or unreadable types are dropped. The second SearchAsync reuses the first with only the
 * User type and no location, and maps the results to plain Suggestion objects.
 */
using System.Globalization;
using System.Net;
using Newtonsoft.Json.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Suggestions;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services;

/// <summary>
/// Suggestion search on the search API (suggestions/search). Each suggestion in the answer names
/// its kind in "type" (the EntityType number) and is read as that kind's model; kinds without a
/// model are left out. Mentions are the angler suggestions.
/// </summary>
public class SuggestionsService : BaseRestApiService, ISuggestionsService
{
    /// <summary>
    /// Only these five kinds can come back; any other type number is dropped by ToSuggestionModel,
    /// even when the caller asked for it.
    /// </summary>
    private static readonly Dictionary<EntityType, Type> SuggestionTypes = new()
    {
        [EntityType.User] = typeof(UserEntitySuggestionSearchItem),
        [EntityType.FishSpecies] = typeof(FishSpeciesEntitySuggestionSearchItem),
        [EntityType.Group] = typeof(GroupEntitySuggestionSearchItem),
        [EntityType.Page] = typeof(PageEntitySuggestionSearchItem),
        [EntityType.BodyOfWater] = typeof(BodyOfWaterEntitySuggestionSearchItem),
    };

    public SuggestionsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<(IReadOnlyList<SuggestionModel> suggestions, string paginationToken)> SearchAsync(
        string searchTerm,
        EntityType[] types,
        Coordinate currentCoordinates,
        string token,
        int numberOfItems,
        CancellationToken cancellationToken)
    {
        // The term is URL-encoded, and each requested type adds its own &type= parameter with the
        // enum's integer value; null types adds none.
        var url = $"{EndpointUrl.SEARCH_API_FA}suggestions/search?searchText={WebUtility.UrlEncode(searchTerm)}"
            + string.Concat((types ?? Array.Empty<EntityType>()).Select(t => $"&type={(int)t}"));

        if (currentCoordinates != null)
        {
            // The invariant culture keeps the decimal point, so a latitude of 59.33 is sent as
            // "59.33", never "59,33", whatever the device's locale.
            url += $"&latitude={currentCoordinates.Latitude.ToString(CultureInfo.InvariantCulture)}&longitude={currentCoordinates.Longitude.ToString(CultureInfo.InvariantCulture)}";
        }

        // An empty token becomes null, so "" and null both ask for the first page; the offset is
        // always 0.
        var (items, headers) = await _restApiService.GetPaginated<List<JObject>>(url, numberOfItems, 0, string.IsNullOrEmpty(token) ? null : token, null, true, cancellationToken);

        // Dropped objects are not replaced, so a page can hold fewer than numberOfItems
        // suggestions.
        var suggestions = (items ?? new List<JObject>())
            .Select(ToSuggestionModel)
            .Where(s => s != null)
            .ToList();

        return (suggestions, headers.PaginationToken);
    }

    public async Task<IEnumerable<Suggestion>> SearchAsync(string searchTerm, string token, int numberOfItems, CancellationToken cancellationToken)
    {
        // No coordinates are passed, so this mention search is not biased by location.
        var (suggestions, _) = await SearchAsync(searchTerm, new[] { EntityType.User }, null, token, numberOfItems, cancellationToken);

        // OfType keeps only the angler items, and the angler's name becomes the Description.
        return suggestions
            .OfType<UserEntitySuggestionSearchItem>()
            .Select(user => new Suggestion
            {
                Id = user.Id,
                Description = user.Name,
                Handle = user.Handle,
                Photo = user.Photo,
                Type = EntityType.User
            })
            .ToList();
    }

    private static SuggestionModel ToSuggestionModel(JObject item)
    {
        // The property name is matched without regard to case, but its value must be a JSON
        // integer; a string such as "1" is rejected.
        var type = item.GetValue("type", StringComparison.OrdinalIgnoreCase);
        if (type == null || type.Type != JTokenType.Integer || !SuggestionTypes.TryGetValue((EntityType)type.Value<int>(), out var modelType))
        {
            return null;
        }

        // The object is deserialized into the mapped class and cast back to the common base type.
        return (SuggestionModel)item.ToObject(modelType);
    }
}
