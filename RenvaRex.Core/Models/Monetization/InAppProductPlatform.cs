/*
 * Names the store platform of an in-app product. Values start at 1, so 0 is unnamed.
 */
namespace RenvaRex.Core.Models.Monetization;

public enum InAppProductPlatform
{
    Apple = 1,
    Google = 2
}
