/*
 * Parses price format text into tokens, either as a whole list or as one token for a named phase
 * and format.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Core.Utilities.Monetization;

public interface IPriceFormatTokenParser
{
    IReadOnlyList<PriceFormatToken> Parse(string text);
    PriceFormatToken Parse(string text, string phaseName, string format);
}
