/*
 * Builds the suggestion list for a mention picker by merging two sources: the view model's
 * InitialSuggestions, filtered locally by the search term, and remote results fetched through
 * ISuggestionsService. The overrides share state held by the base search component, namely _args
 * with the current term and _viewModel, which receives SearchTerm and Suggestions. LoadData stores
 * the remote answer in _searchResult, and BuildListItems and BeforeContinuousAsync later merge it
 * with the local matches. Local items always come first in every merged list.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Comments.Components
{
    public interface IMentionsSearchViewModelComponent: ISearchViewModelComponentBase<MentionsSearchListViewModelComponent, MentionSearchArgs>
    {
        
    }

    public class MentionsSearchViewModelComponent: SearchViewModelComponent<MentionsSearchListViewModelComponent, MentionSearchArgs, Suggestion>, 
        IMentionsSearchViewModelComponent
    {
        private readonly ISuggestionsService _suggestionsService;
        /// <summary>
        /// Last remote answer, replaced on each load; it starts empty, so merges before the first
        /// load yield local items only.
        /// </summary>
        private IEnumerable<Suggestion> _searchResult;
        protected override int ContinuousSearchCharacterThreshold => 3;
        /// <summary>
        /// Captured once at construction; every match ignores case and diacritics under this
        /// culture.
        /// </summary>
        private readonly CultureInfo _cultureInfo = CultureInfo.CurrentUICulture;
        
        public MentionsSearchViewModelComponent(
            ICoreServices coreServices, 
            IThrottleService throttleService,
            ISuggestionsService suggestionsService)
            : base(coreServices, throttleService)
        {
            _searchResult = new List<Suggestion>();
            _suggestionsService = suggestionsService;
        }

        /// <summary>
        /// Union already drops duplicates using Suggestion's default equality, so Distinct is a
        /// second pass with the same comparer.
        /// </summary>
        protected override IList<Suggestion> BuildListItems()
        {
            var builtInItems = GetLocalSuggestions();
            var joinedItems = builtInItems.Union(_searchResult);
            var distinctItems = joinedItems.Distinct();
            return distinctItems.ToList();
        }

        protected override async Task LoadData(CancellationToken cancellationToken)
        {
            // Asks for at most 10 results with an empty second argument; the result overwrites,
            // not extends, the previous one.
            _searchResult = await _suggestionsService.SearchAsync(_args.SearchTerm, string.Empty, 10, cancellationToken);
        }

        protected override Task PrepareAsync(CancellationToken cancellationToken)
        {
            // Without search arguments the view model is left untouched.
            if (_args != null)
            {
                _viewModel.SearchTerm = string.Empty;
                _viewModel.Suggestions = GetLocalSuggestions().ToList();
            }

            return Task.CompletedTask;
        }

        protected override Task BeforeContinuousAsync(CancellationToken cancellationToken)
        {
            // With a term and a stored remote result the merged list is shown; otherwise the view
            // falls back to unfiltered local suggestions with an empty term.
            if (_searchResult != null && !string.IsNullOrWhiteSpace(_args?.SearchTerm))
            {
                var builtInItems = GetLocalSuggestions();
                _viewModel.SearchTerm = _viewModel.SearchTerm;
                _viewModel.Suggestions = builtInItems.Union(_searchResult).Distinct().ToList();
            }
            else
            {
                _viewModel.SearchTerm = string.Empty;
                _viewModel.Suggestions = GetLocalSuggestions().ToList();
            }

            return Task.CompletedTask;
        }

        protected override Task NewItemsArrivedAsync(CancellationToken cancellationToken, bool continuousSearch, List<Suggestion> newItems)
        {
            _viewModel.SearchTerm = _args.SearchTerm;
            _viewModel.Suggestions = newItems;
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// Returns an empty array when there are no initial suggestions, all of them when the term
        /// is blank, and otherwise a list snapshot of the matches.
        /// </summary>
        private IEnumerable<Suggestion> GetLocalSuggestions()
        {
            if (_viewModel.InitialSuggestions == null)
            {
                return new Suggestion[0];
            }

            if (string.IsNullOrWhiteSpace(_args?.SearchTerm))
            {
                return _viewModel.InitialSuggestions;
            }

            return _viewModel.InitialSuggestions.Where(c =>
                    FilterSuggestion(c, _args.SearchTerm))
                .ToList();
        }
        
        /// <summary>
        /// A suggestion matches if the whole input occurs in Description or Handle, or if the input
        /// has several words and each occurs somewhere in both fields joined. Example: "ann smi"
        /// fails as one string, but both words are found in "Anna Smith asmith", so it matches.
        /// </summary>
        private bool FilterSuggestion(Suggestion item, string input)
        {
            bool contains(string s)
            {
                // Null or blank fields never match.
                return !string.IsNullOrWhiteSpace(s) && _cultureInfo.CompareInfo.IndexOf(s, input,
                           CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) >= 0;
            }
     
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            // Splitting on runs of whitespace; more than one piece marks multi-word input.
            var convertedInput = Regex.Split(input, "[\\s]+");
            var containsWhiteSpace = convertedInput.Length > 1;
            var result = contains(item.Description) || contains(item.Handle);
            if (result)
            {
                return true;
            }

            if (containsWhiteSpace)
            {
                var isValid = true;
                // Joining lets one word hit the description and another the handle.
                var joinedValue = item.Description + " " + item.Handle;
                foreach (var word in convertedInput)
                {
                    if (_cultureInfo.CompareInfo.IndexOf(
                            joinedValue, word,
                            CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) < 0)
                    {
                        isValid = false;
                        break;
                    }
                }

                if (isValid)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
