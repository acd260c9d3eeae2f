/*
 * Builds a description string from a store product and a given text.
 */
using RenvaRex.Core.Models.Monetization;

namespace RenvaRex.Core.Utilities.Monetization;

public interface IPlanDescriptionBuilder
{
    string Build(IStoreProduct product, string text);
}
