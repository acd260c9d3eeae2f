/*
 * Two-value enum choosing between an external browser and an embedded one.
 */
namespace RenvaRex.Core.Utilities.Navigations;

public enum BrowserType
{
    External,
    Embedded
}
