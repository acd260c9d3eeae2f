/*
 * Decides whether a suggestion list item matches the current search arguments. An entity type in
 * the arguments must equal the item's type. After that, an empty term matches everything.
 * Otherwise the whole term must occur in the name or the handle, ignoring case and accents, or,
 * for several words, each word must occur somewhere in the name and handle together.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.Comments.Components;
using RenvaRex.Core.ViewModels.Comments.Data;

namespace RenvaRex.Core.ViewModels.Suggestions.Helpers
{
    public class SuggestionsItemFilter
    {
        /// <summary>
        /// The culture is captured once when the class is first used, so later UI-culture changes
        /// don't affect comparisons.
        /// </summary>
        private static readonly CultureInfo _cultureInfo = CultureInfo.CurrentUICulture;

        public static bool FilterSuggestion(ISuggestionListItem item, SuggestionsSearchArgs args)
        {
            if (args?.EntityType is EntityType type && item.Type != type)
                return false;

            var input = args?.SearchTerm;

            bool contains(string s) =>
                !string.IsNullOrWhiteSpace(s) &&
                _cultureInfo.CompareInfo.IndexOf(s, input, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0;

            if (string.IsNullOrWhiteSpace(input))
            {
                return true;
            }

            // For a term like "Lake Page" it returns ["Lake", "Page"]
            string[] splitTerms = Regex.Split(input, "[\\s]+");
            var multipleWords = splitTerms.Length > 1;

            if (contains(item.Name) || contains(item.Handle))
            {
                return true;
            }

            // Search for exact words
            if (multipleWords)
            {
                var allTermsFound = true;
                // Example: "Lake Page" isn't contained in a Name of "Page on the Lake", but both
                // words are, so the item matches.
                var searchableText = $"{item.Name} {item.Handle}";

                foreach (var term in splitTerms)
                {
                    if (_cultureInfo.CompareInfo.IndexOf(searchableText, term, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) < 0)
                    {
                        allTermsFound = false;
                        break;
                    }
                }

                if (allTermsFound)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
