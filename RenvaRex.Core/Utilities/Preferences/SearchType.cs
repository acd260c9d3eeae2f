/*
 * Two-value enum naming the map search and the tackle gear search.
 */
namespace RenvaRex.Core.Utilities.Preferences;

public enum SearchType
{
    MapSearch,
    TackleGearSearch
}
