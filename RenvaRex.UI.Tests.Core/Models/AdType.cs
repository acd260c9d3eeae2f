/*
 * Ranks a feed item as not an ad, internal, external or placeholder.
 */
namespace RenvaRex.UI.Tests.Core.Models;

public enum AdType
{
    NotAnAd,
    Internal,
    ExternalDirectSales,
    ExternalProgrammatic,
    AdPlaceholder
}
