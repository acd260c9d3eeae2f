/*
 * Two-value enum separating a recent search term from a recent result.
 */
namespace RenvaRex.Core.Utilities.Preferences;

public enum RecentType
{
    SearchTerm,
    Result
}
