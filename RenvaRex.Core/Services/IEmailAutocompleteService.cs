/*
 * Builds email suggestions for typed input, plain or formatted, and replaces or adds a domain.
 */
namespace RenvaRex.Core.Services;

public interface IEmailAutocompleteService
{
    List<string> BuildSuggestionsFor(string input);
    List<string> BuildSuggestionsFormatedFor(string input);
    string ReplaceOrAddDomain(string domain, string input);
}
