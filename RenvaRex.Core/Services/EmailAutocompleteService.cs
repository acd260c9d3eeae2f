/*
 * Suggests email domains for a partly typed address and builds full addresses from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace RenvaRex.Core.Services;

public class EmailAutocompleteService : IEmailAutocompleteService
{
    /// <summary>
    /// Fixed candidate list; its order is the fallback order of suggestions.
    /// </summary>
    readonly List<string> _providers = new()
    {
        "@gmail.com",
        "@yahoo.com",
        "@hotmail.com",
        "@outlook.com",
        "@aol.com",
        "@icloud.com",
    };

    public List<string> BuildSuggestionsFor(string input)
    {
        if (string.IsNullOrWhiteSpace(input) || Regex.IsMatch(input, @"@[\w]+\.com"))
        {
            return new List<string>();
        }

        var provider = Regex.Match(input, @"@(?<provider>[\w]+)");
        if (provider.Success)
        {
            var providerValue = provider.Groups["provider"]?.Value;
            if (providerValue != null && !string.IsNullOrWhiteSpace(providerValue))
            {
                var start = "@" + providerValue;
                // OrderBy is stable, so ties keep list order. For "jo@ho", "@hotmail.com" ranks
                // first as it starts with "@ho", "@yahoo.com" second as it contains "ho", then the
                // rest.
                return _providers
                    .OrderBy(c => c.StartsWith(start) ? 0 : c.Contains(providerValue) ? 1 : 2)
                    .ToList();
            }
        }

        return _providers.ToList();
    }

    public List<string> BuildSuggestionsFormatedFor(string input)
    {
        return BuildSuggestionsFor(input)
            .Select(s => ReplaceOrAddDomain(s, input))
            .ToList();
    }

    public string ReplaceOrAddDomain(string domain, string input)
    {
        if (string.IsNullOrWhiteSpace(input))
        {
            return input;
        }

        var index = input.IndexOf("@", StringComparison.InvariantCulture);
        if (index >= 0)
        {
            input = input.Remove(index);
        }

        return input + domain;
    }
}
